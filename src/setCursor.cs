/*
 * Replaces the mouse cursor with the crosshair texture, with the hotspot at the texture's centre
 * so clicks land in the middle of the crosshair.
 */
using UnityEngine;

public class setCursor : MonoBehaviour
{
    public Texture2D crosshair;
    void Start()
    {
        Vector2 cursorOffset = new Vector2(crosshair.width/2, crosshair.height/2);
        Cursor.SetCursor(crosshair, cursorOffset, CursorMode.Auto);
    }
}
