/*
 * Static storage that survives scene loads; UIScript stores the chosen starting point here before
 * loading the play scene.
 */
using UnityEngine;

public static class StaticClass
{
    public static string InfoForOtherScenes
   {
       get;
       set;
   }
}
