/*
 * Rescales and repositions a GUITexture at startup so its layout holds across screen sizes, and
 * can show a hint text when the texture is clicked. Awake rewrites pixelInset once, so later
 * changes to the screen size are not followed.
 */
using UnityEngine ;

[System.Serializable]
public class Adapt : MonoBehaviour
{
    public GUITexture gui;
    private float xx;
    private float yy;
    private float ww;
    private float hh;
    public bool padsmall;
    public bool left;
    public bool isMai;
    private Vector3 pos;
    public SpriteText bagxinxi;
    public void Awake ()
    {
        gui = this.GetComponent(typeof(GUITexture)) as GUITexture;
        if(left){
            // 0.0015625 is 1/640, so the inset values are taken as sized for a 640-pixel-high
            // screen and scaled by Screen.height/640; at a height of 1280 every value doubles.
            xx = gui.pixelInset.x * 0.0015625f * Screen.height;
            yy = gui.pixelInset.y * 0.0015625f * Screen.height;
        }else{
            // The layout is treated as 960 units wide and the distance from the right edge is
            // kept; with x=860, a height of 640 and a width of 1136, xx = 1136 - 100 = 1036.
            xx = Screen.width - (960-gui.pixelInset.x) * 0.0015625f * Screen.height;
            yy = gui.pixelInset.y * 0.0015625f * Screen.height;
        }
        ww = gui.pixelInset.width * 0.0015625f * Screen.height;
        hh = gui.pixelInset.height * 0.0015625f * Screen.height;
        // Only exact 4:3 screens are shrunk, to 60% of the scaled size.
        if (padsmall && Screen.width * 3 == Screen.height * 4) {
            ww *= 0.6f;
            hh *= 0.6f;
        }
        gui.pixelInset = new Rect(xx, yy, ww, hh);
    }
    public void Update ()
    {
        if(isMai){
            pos = Input.mousePosition;
            // The hint text is set only on the frame the left button goes down inside the
            // texture's screen rect.
            if(Input.GetMouseButtonDown(0))
                if(gui.GetScreenRect().Contains(pos)){
                    bagxinxi.Text = "森纳金箱:拖动装备到上面以分解它。";
                    print( "dian zhe li" );   
                }
        }
    }
}
