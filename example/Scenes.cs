using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// One builder per scene name that the scripts load: each public static method of this class
/// (in the files under Scenes/) makes the objects and fields that its scene's scripts look up.
/// </summary>
public static partial class Scenes
{
    public const string First = "Gdpr";

    public static void RegisterAll()
    {
        foreach (MethodInfo m in typeof(Scenes).GetMethods(BindingFlags.Public | BindingFlags.Static)
                     .Where(m => m.GetParameters().Length == 0 && m.ReturnType == typeof(void) && m.Name != nameof(RegisterAll)))
        {
            Engine.RegisterScene(m.Name, () => m.Invoke(null, null));
        }
    }
}
