/*
 * Draws m_texture scaled to fit the whole screen, with alpha blending.
 */
using UnityEngine;

public class ChangeButtonSize : MonoBehaviour {
    public Texture m_texture;

    void OnGUI()
    {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), m_texture, ScaleMode.ScaleToFit, true);
    }
}
