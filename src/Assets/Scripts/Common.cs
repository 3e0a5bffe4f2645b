/*
 * Two on-screen test buttons send POST requests through HttpRequest.PostRequest. Each request
 * carries the device's unique identifier. The purchase request also carries a fixed item number.
 * G2C_BuyItem reads a purchase reply as an integer and logs whether the purchase succeeded.
 */
using UnityEngine;
using System;

public class Common : MonoBehaviour {

	/// <summary>
	/// Read again from SystemInfo on every access, and sent as the "MAC" field of both requests.
	/// </summary>
	private static string MAC { get { return SystemInfo.deviceUniqueIdentifier; } }
	private static readonly string UrlBasc = "http://203.0.113.17:90/";
	private static readonly string AddNewUser = UrlBasc + "AddNewUser.aspx";
	private static readonly string BuyItem = UrlBasc + "BuyItem.aspx";
	private static readonly string GetItemInfo = UrlBasc + "GetItemInfo.aspx";
	private static readonly string UploadItemInfo = UrlBasc + "UploadItemInfo.aspx";

	void OnGUI() {
		if (GUI.Button(new Rect(100.0f, 100.0f, 100.0f, 100.0f), "测试按钮")) {
			C2G_AddNewUser();
		}
		if (GUI.Button(new Rect(100.0f, 200.0f, 100.0f, 100.0f), "测试购买按钮")) {
			C2G_BuyItem();
		}
	}

	public void C2G_AddNewUser() {
		StartCoroutine(HttpRequest.PostRequest(this, null, AddNewUser, new string[] { "MAC", MAC }));
	}

	public void C2G_BuyItem() {
		// Sends the same identifier field plus a fixed BuyID value of "3".
		StartCoroutine(HttpRequest.PostRequest(this, null, BuyItem, new string[] { "MAC", MAC, "BuyID", "3" }));
	}

	public void C2G_GetIntemInfo() {
	}

	public void C2G_UploadItemInfo() {
	}

	public void G2C_BuyItem(string Info) {
		if (Info == null) return;
		try {
			// Convert.ToInt32 throws on non-numeric text, and the empty catch absorbs it, so such
			// a reply logs nothing. "1" logs success; any other integer, such as "0", logs
			// failure.
			int result = Convert.ToInt32(Info);
			if (result == 1) {
				Debug.Log("购买成功");
			}
			else {
				Debug.Log("购买失败");
			}
		}
		catch {
		}
	}

	public void G2C_GetIntemInfo(string Info) {
	}

	public void G2C_UploadItemInfo(string Info) {
	}
}
