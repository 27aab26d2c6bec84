/*
 * Hides the system cursor and draws the tahtain texture as a 32x32 crosshair at the mouse unless
 * menussa is set.
 */
using UnityEngine;

public class HiiriKontrolli : MonoBehaviour
{
    private int leveys = 32;
    private int korkeus = 32;
    public bool menussa;
    // Use this for initialization
    void Start()
    {
        Screen.showCursor = false;
    }

    void OnGUI()
    {
        if (!menussa)
        {
            // Mouse y grows upward but GUI y grows downward, so y is flipped with Screen.height;
            // minus 15 roughly centres the image.
            GUI.DrawTexture(new Rect(Input.mousePosition.x - 15, Screen.height - Input.mousePosition.y - 15, this.leveys, this.korkeus), Resources.Load("tahtain") as Texture);
        }
    }

    public void setMenussa(bool apu)
    {
        menussa = apu;
    }
}
