using UnityEngine;

public class StealGoal : MonoBehaviour {

    public StealForm sf;
	// Use this for initialization
	void Start () {
       
	}
	
	// Update is called once per frame
	void Update () {
	}
    /// <summary>
    /// When the chest reaches the goal, success is reported first and then the form is hidden.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "chest")
        {
            sf.SendMessage("onSuccedd");
            sf.gameObject.SetActive(false); 
        }
    }
}
