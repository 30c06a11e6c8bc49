/*
 * Exposes one static string, "FirstPlay", as a shared key that other code can reference.
 */
using UnityEngine;
public static class AppConfig
{
    public static string firstPlay = "FirstPlay";
}
