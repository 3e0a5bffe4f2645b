// 启动程序的宿主部分: 做 Unity 宿主的那一份 —— 载入主场景 (MainScene.view), 运行帧循环,
// 把输入的命令变成 Unity / NGUI / EasyTouch 会送来的事件 (命令表见 README.md)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Boot must run once before any Run call, because it creates the objects that commands look up.
/// Each Run parses one line, turns it into a game event or an inspection, and for most commands
/// then lets 0.1 s of game time pass.
/// </summary>
public class Host
{
    //一帧的时长: 按游戏设的 Application.targetFrameRate (Main.Start 设 60), 没设就 1/30 s
    public static float Frame { get { return Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 30f; } }
    /// <summary>
    /// Must equal the joystickName of an active, enabled EasyJoystick, or its object name when that
    /// is empty; otherwise Move fails on its first RaiseTouchStart.
    /// </summary>
    const string Joystick = "New joystick";
    readonly TextWriter output;
    /// <summary>
    /// Set by the quit command, or when the game calls Application.Quit during a command; Program
    /// stops reading once it is true.
    /// </summary>
    public bool Ended;

    public Host(TextWriter output)
    {
        this.output = output;
    }

    //载入主场景: Main Camera, UI Root (带 LoadingForm), MainObject; 第一帧里 Main.Start 开始游戏
    public void Boot()
    {
        // Application.dataPath is the repository's src/Assets, so the two parent steps reach the
        // repository root.
        string path = Path.Combine(Application.dataPath, "..", "..", "example", "MainScene.view");
        GameObject scene = (GameObject)UnityEngine.Object.Instantiate(ViewLoader.Load(path));
        // Children are moved to the top level first, because destroying the wrapper would also
        // destroy anything still under it.
        foreach (Transform t in scene.transform)
        {
            t.parent = null;
        }
        UnityEngine.Object.Destroy(scene);
        //像 NGUI 的 UIRoot 一样: 一个像素一个单位, 屏幕高度缩放到 2
        GameObject.Find("UI Root").transform.localScale = Vector3.one * (2f / Screen.height);
        Player.Tick(Frame);
    }

    //执行一行命令
    public void Run(string line)
    {
        List<string> a = Split(line);
        // Split has already trimmed and unquoted the tokens, so blank lines and lines whose first
        // token starts with # cost no game time.
        if (a.Count == 0 || a[0].StartsWith("#"))
        {
            return;
        }
        // Missing arguments, parse failures and failed lookups are all caught and printed as one
        // error line; the 0.1 s advance below is then skipped.
        try
        {
            switch (a[0])
            {
                case "wait":
                    // wait advances only its own amount, in steps of Frame, and adds no extra 0.1
                    // s.
                    Player.Run(Num(a[1]), Frame);
                    return;
                case "call":
                    Call(a[1], a[2], a.Count > 3 ? Arg(a[3]) : null);
                    break;
                case "set":
                    Set(a[1], a[2]);
                    break;
                case "joystick":
                    Move(new Vector2(Num(a[1]), Num(a[2])), Num(a[3]));
                    break;
                case "pinch":
                    if (a[1] == "in") EasyTouch.RaisePinchIn(50); else EasyTouch.RaisePinchOut(50);
                    break;
                case "touch":
                    Input.SetTouches(new Touch(new Vector2(Num(a[1]), Num(a[2])), TouchPhase.Began, Vector2.zero));
                    break;
                case "click":
                    // The mouse position is set first so that code reading Input.mousePosition
                    // sees the same pixel; a miss is printed rather than thrown, so time still
                    // advances.
                    Input.SetMousePosition(new Vector3(Num(a[1]), Num(a[2]), 0));
                    if (!Physics2DClick.SendMouseDown(Camera.main.ScreenToWorldPoint(new Vector3(Num(a[1]), Num(a[2]), 0))))
                        output.WriteLine("nothing to click there");
                    break;
                case "key":
                    // Key names match case-insensitively, e.g. escape gives KeyCode.Escape; an
                    // unknown name is reported as an error.
                    Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true));
                    break;
                case "gui":
                    if (!GUI.Press(a[1])) throw new Exception("no button " + a[1]);
                    break;
                case "show":
                    // Returns before the time advance, so show never changes game state.
                    Show(a.Count > 1 ? a[1] : "UI Root");
                    return;
                case "quit":
                    Application.Quit();
                    Ended = true;
                    return;
                default:
                    output.WriteLine("unknown command: " + a[0]);
                    return;
            }
            // Every command that breaks out of the switch is followed by 0.1 s of frames, so the
            // game reacts before the next line is read.
            Player.Run(0.1f, Frame);
            if (Application.isQuitting)
            {
                Ended = true;
            }
        }
        catch (Exception e)
        {
            // Reflective setters wrap the real exception; unwrapping it prints the game's own
            // message.
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            output.WriteLine("error: " + e.Message);
        }
    }

    //NGUI 按钮事件: 调用活动对象 obj 上各组件的 method
    void Call(string obj, string method, object arg)
    {
        GameObject go = Find(obj);
        if (arg == null) go.SendMessage(method); else go.SendMessage(method, arg);
    }

    //设置控件的值, 如 OptionForm.musicSlider.value 0.3
    void Set(string path, string value)
    {
        string[] names = path.Split('.');
        GameObject go = Find(names[0]);
        object target = null;
        MemberInfo member = null;
        // The first name after the object picks the first component, in GetComponents order, that
        // has a field or property of that name.
        foreach (Component c in go.GetComponents<Component>())
        {
            member = Member(c.GetType(), names[1]);
            if (member != null)
            {
                target = c;
                break;
            }
        }
        // Later names are followed through getters: OptionForm.musicSlider.value reads
        // musicSlider, then finds value on what it holds; a null along the way reports no path.
        for (int i = 2; i < names.Length && member != null; i++)
        {
            target = Get(target, member);
            member = target == null ? null : Member(target.GetType(), names[i]);
        }
        if (member == null)
        {
            throw new Exception("no " + path);
        }
        Type type = member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType;
        // Enums parse by exact member name; other values use the invariant culture, so 0.3 always
        // takes a dot.
        object v = type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        if (member is FieldInfo) ((FieldInfo)member).SetValue(target, v); else ((PropertyInfo)member).SetValue(target, v);
    }

    //摇杆沿 axis 推 seconds 秒, 然后松开
    void Move(Vector2 axis, float seconds)
    {
        if (!EasyJoystick.RaiseTouchStart(Joystick))
        {
            throw new Exception("no active joystick");
        }
        EasyJoystick.RaiseMoveStart(Joystick, axis);
        // One RaiseMove and one frame per step: at 60 fps, 0.5 s gives about 30 frames, and float
        // rounding may add one.
        for (float t = 0; t < seconds; t += Frame)
        {
            EasyJoystick.RaiseMove(Joystick, axis);
            Player.Tick(Frame);
        }
        EasyJoystick.RaiseMoveEnd(Joystick);
        EasyJoystick.RaiseTouchUp(Joystick);
    }

    //"屏幕": obj 下面活动的对象, 带文字, 图片名, 滑块值, 不是白色的颜色, 相机大小和位置
    void Show(string obj)
    {
        GameObject go = Find(obj);
        Show(go.transform, 0);
    }

    void Show(Transform t, int depth)
    {
        StringBuilder sb = new StringBuilder(new string(' ', depth * 2) + t.name.Replace("(Clone)", ""));
        foreach (Component c in t.GetComponents<Component>())
        {
            if (c is UILabel) sb.Append(" label=\"" + ((UILabel)c).text.Replace("\n", "\\n") + "\"");
            if (c is UISprite) sb.Append(" sprite=" + ((UISprite)c).spriteName);
            if (c is UISprite && ((UISprite)c).fillAmount < 1) sb.Append(" fill=" + ((UISprite)c).fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
            if (c is UISlider) sb.Append(" slider=" + ((UISlider)c).value.ToString("0.00", CultureInfo.InvariantCulture));
            if (c is Camera) sb.Append(" size=" + ((Camera)c).orthographicSize.ToString("0.00", CultureInfo.InvariantCulture));
            if (c is UIWidget && ((UIWidget)c).color != Color.white) sb.Append(" color=" + ((UIWidget)c).color);
            if (c is Animation && AnimPlaying.GetValue(c) != null) sb.Append(" anim=\"" + AnimPlaying.GetValue(c) + "\"");
        }
        Vector3 p = depth == 0 ? t.position : t.localPosition;
        if (p != Vector3.zero) sb.Append(" at " + p);
        Vector3 e = t.localRotation.eulerAngles;
        // Rounding before mod 360 makes 359.6 become 360, then 0, so it is not printed.
        int[] r = { (int)Math.Round(e.x) % 360, (int)Math.Round(e.y) % 360, (int)Math.Round(e.z) % 360 };
        if (r[0] != 0 || r[1] != 0 || r[2] != 0) sb.Append(" rot=(" + r[0] + ", " + r[1] + ", " + r[2] + ")");
        output.WriteLine(sb.ToString());
        foreach (Transform child in t)
        {
            if (child.gameObject.activeSelf) Show(child, depth + 1);
        }
    }

    //Animation 正在放的片段 (占位的 Animation 只记着它)
    static readonly FieldInfo AnimPlaying = typeof(Animation).GetField("playing", BindingFlags.Instance | BindingFlags.NonPublic);

    //按名字 (或 "名字(Clone)", 或 A/B 路径) 找活动对象
    static GameObject Find(string name)
    {
        // Only the first slash splits: A/B/C looks for A, then Transform.Find resolves B/C; the
        // first A with an active match wins.
        string[] parts = name.Split(new[] { '/' }, 2);
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            if (t.name != parts[0] && t.name != parts[0] + "(Clone)") continue;
            if (parts.Length == 1) return t.gameObject;
            Transform c = t.Find(parts[1]);
            if (c != null && c.gameObject.activeInHierarchy) return c.gameObject;
        }
        throw new Exception("no active object " + name);
    }

    static MemberInfo Member(Type type, string name)
    {
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        // Walks up the base types because a derived type's lookup does not return private members
        // declared in a base class; a field wins over a property of the same name.
        for (; type != null; type = type.BaseType)
        {
            MemberInfo m = (MemberInfo)type.GetField(name, all) ?? type.GetProperty(name, all);
            if (m != null) return m;
        }
        return null;
    }

    static object Get(object target, MemberInfo member)
    {
        return member is FieldInfo ? ((FieldInfo)member).GetValue(target) : ((PropertyInfo)member).GetValue(target);
    }

    static float Num(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static object Arg(string s)
    {
        int i;
        float f;
        bool b;
        // Order matters: 3 becomes an int, 3.5 a float, true or False a bool, anything else a
        // string.
        if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
        if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
        if (bool.TryParse(s, out b)) return b;
        return s;
    }

    //按空格分开, "带 空格" 的引号算一个
    static List<string> Split(string line)
    {
        List<string> parts = new List<string>();
        StringBuilder sb = new StringBuilder();
        bool quoted = false;
        // The appended space flushes the last token, and quotes are dropped: call Btn "On Start"
        // gives three tokens. An unclosed quote runs to the end of the line.
        foreach (char c in line.Trim() + " ")
        {
            if (c == '"') quoted = !quoted;
            else if (c == ' ' && !quoted)
            {
                if (sb.Length > 0) parts.Add(sb.ToString());
                sb.Clear();
            }
            else sb.Append(c);
        }
        return parts;
    }
}
