using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts each case on a new device (no prefs, fresh game statics) and drives the example's
// scenes with the same commands a user types.
public static class Harness
{
    public static void Boot(string scene, Action prefs = null)
    {
        Engine.Reset();
        PlayerPrefs.File = null;
        foreach (Type t in typeof(GamePlayScript).Assembly.GetTypes())
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        if (prefs != null) prefs();
        Assert.True(Commands.Start(scene));
    }

    // Runs the commands and returns what they printed; a script error fails the test.
    public static string Run(params string[] lines)
    {
        StringWriter output = new StringWriter();
        foreach (string line in lines) Commands.Run(line, output);
        Assert.Empty(Engine.Errors);
        return output.ToString();
    }

    public static string Show() { return Run("show"); }

    public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    public static string Text(string name) { return Get<UnityEngine.UI.Text>(name).text; }

    public static bool Active(string name) { return GameObject.Find(name) != null; }

    public static string Num(float v) { return v.ToString("F3", System.Globalization.CultureInfo.InvariantCulture); }

    // The drag on the aim pad that turns the rig (0.05 degrees a pixel) from where it points to
    // the point, with the aim held steady first so no breathing sway is left.
    public static string AimAt(Vector3 point)
    {
        Transform rig = GameObject.Find("FPSmain").transform;
        Vector3 to = point - GameObject.Find("FPSCamera").transform.position;
        float yaw = Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg;
        float pitch = -Mathf.Atan2(to.y, new Vector2(to.x, to.z).magnitude) * Mathf.Rad2Deg;
        Vector3 now = rig.localEulerAngles;
        float dx = Mathf.DeltaAngle(now.y, yaw) / 0.05f, dy = -Mathf.DeltaAngle(now.x, pitch) / 0.05f;
        return "drag 960 540 " + Num(dx) + " " + Num(dy) + " 0.2";
    }

    public static GameObject Deer(bool target)
    {
        return GameObject.FindGameObjectsWithTag("Animal").First(d => d.GetComponent<AnimalBehavior>().thisIsTarget == target);
    }

    public static Vector3 HeadOf(GameObject deer) { return deer.transform.Find("Head").position + deer.transform.rotation * deer.GetComponent<AnimalBehavior>().myHead.center; }

    public static Vector3 BodyOf(GameObject deer) { return deer.transform.position + deer.transform.rotation * deer.GetComponent<AnimalBehavior>().myBody.center; }

    // Touch points (screen pixels, origin bottom left) of the hunt's on-screen controls.
    public const string SteadyAim = "tap 1700 980", Shoot = "tap 1740 380", Zoom = "tap 1740 700";
}
