/*
 * Screen-space GUI components for a Unity scene. They use legacy GUITexture and GUIText plus IMGUI
 * to provide a logo splash sequence, scrolling credits, a mesh-swap flag animation, fading
 * visibility, screen-size-aware layout of text, buttons, images, progress bars and text areas, and
 * windows that hide and show their children with remembered state. AWE_gui is the shared fading
 * piece: SetVisible sets a target, and its LateUpdate moves the colour toward OriginalColor and
 * deactivates the object once alpha reaches zero. The logo, button, image and progress bar classes
 * route visibility through it. The layout classes mostly recompute scale and position in
 * LateUpdate, mapping align values from -1..1 to viewport 0..1 and correcting vertical sizes by
 * width/height.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Plays up to four splash logos in turn. Slots 0 and 1 show optional splash1/splash2 image files
/// from Application.dataPath, and slots 2 and 3 show the scene objects Logo3 and Logo4 as they are.
/// After the last slot it calls AWE.SetRenderMode(1).
/// </summary>
public class AWE_Logos : MonoBehaviour
{
    /// <summary>
    /// Index of the current logo slot; once it exceeds 3 the sequence is over.
    /// </summary>
    private int Logos;
    private WWW prov1;
    private WWW prov2;
    private Texture2D prov1_texture;
    private Texture2D prov2_texture;
    /// <summary>
    /// Set true as soon as a matching file is found and its load starts, not when the load
    /// finishes.
    /// </summary>
    private bool ProvFile1;
    private bool ProvFile2;
    /// <summary>
    /// True while the current logo is displayed; Update alternates between its show and hide
    /// branches on this flag.
    /// </summary>
    private bool Showed;

    /// <summary>
    /// Countdown in seconds; Update acts only once it is below zero, so the initial 0.5 delays the
    /// first logo by half a second.
    /// </summary>
    private float show_Logos = 0.5f;

    public AWE_Logos()
    {
    }

    private void Start()
    {
        // A png takes precedence over a jpg when both exist.
        if (File.Exists(Application.dataPath + "/splash1.png"))
        {
            StartCoroutine(this.LoadProv1(Application.dataPath + "/splash1.png"));
        }
        else if (File.Exists(Application.dataPath + "/splash1.jpg"))
        {
            StartCoroutine(this.LoadProv1(Application.dataPath + "/splash1.jpg"));
        }
        // StartCoroutine runs LoadProv1 synchronously up to its first yield, so ProvFile1 is
        // already true here when a file was found. The texture is therefore created before the
        // coroutine resumes and calls LoadImageIntoTexture on it.
        if (this.ProvFile1)
        {
            this.prov1_texture = new Texture2D(1024, 768);
        }
        if (File.Exists(Application.dataPath + "/splash2.png"))
        {
            StartCoroutine(this.LoadProv2(Application.dataPath + "/splash2.png"));
        }
        else if (File.Exists(Application.dataPath + "/splash2.jpg"))
        {
            StartCoroutine(this.LoadProv2(Application.dataPath + "/splash2.jpg"));
        }
        if (this.ProvFile2)
        {
            this.prov2_texture = new Texture2D(1024, 768);
        }

        AWE_trueGlobal.HCFontValue+= "-5659";
        // Each slot is looked up by the name Logo1..Logo4, then made transparent, hidden and
        // deactivated so Update can fade them in one at a time.
        for (int index = 0; index < 4; ++index)
        {
            AWE_Logos.logos[index] = GameObject.Find("Logo" + (index + 1).ToString());
            if (index == 0)
            {
                if (this.ProvFile1)
                {
                    AWE_Logos.logos[index].guiTexture.texture = this.prov1_texture;
                }
                else
                {
                    // Without a splash file the slot is cleared, so Update skips it instead of
                    // showing an empty texture.
                    AWE_Logos.logos[index] = null;
                    continue;
                }
            }
            if (index == 1)
            {
                if (this.ProvFile2)
                {
                    AWE_Logos.logos[index].guiTexture.texture = this.prov2_texture;
                }
                else
                {
                    AWE_Logos.logos[index] = null;
                    continue;
                }
            }
            // A missing Logo3 or Logo4 object stops the loop, so later slots are not looked up.
            if (AWE_Logos.logos[index] == null)
            {
                break;
            }
            // Grey at zero alpha; AWE_gui.LateUpdate later fades the RGB toward its OriginalColor.
            AWE_Logos.logos[index].guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.0f);
            AWE_Logos.logos[index].GetComponent<AWE_gui>().SetVisible(false);
            AWE_Logos.logos[index].SetActive(false);
        }
    }

    /// <summary>
    /// Static, so every AWE_Logos instance shares this one array and its references stay there
    /// while the program runs.
    /// </summary>
    private static GameObject[] logos = new GameObject[4];

    private IEnumerator LoadProv1(string FilePath)
    {
        this.prov1 = new WWW("file://" + FilePath);
        this.ProvFile1 = true;
        yield return this.prov1;
        this.prov1.LoadImageIntoTexture(this.prov1_texture);
    }

    /// <summary>
    /// Same sequence as LoadProv1, for the second splash file and prov2_texture.
    /// </summary>
    private IEnumerator LoadProv2(string FilePath)
    {
        this.prov2 = new WWW("file://" + FilePath);
        this.ProvFile2 = true;
        yield return this.prov2;
        this.prov2.LoadImageIntoTexture(this.prov2_texture);
    }

    /// <summary>
    /// A state machine driven by show_Logos. From the 0.5 start, logo 0 appears after 0.5 s and
    /// stays for 5 s, then is hidden, and 0.4 s later the next slot is handled. Empty slots are
    /// skipped on consecutive frames without waiting.
    /// </summary>
    private void Update()
    {
        this.show_Logos -= Time.deltaTime;
        // Input only cuts the wait short while more than one second of a 5 s display remains, so
        // the 0.4 s gaps and the last second of each logo ignore it. Setting -1 lets the code
        // below run in this same frame.
        if ((Input.anyKey || Input.GetMouseButtonDown(0)) && this.show_Logos > 1f)
        {
            this.show_Logos = -1f;
        }
        if (this.show_Logos >= 0f)
        {
            return;
        }
        if (!this.Showed)
        {
            // Past the last slot it switches the render mode. Showed stays false and the timer is
            // reset to 5 s, so this branch repeats every 5 s while the component stays active.
            if (this.Logos > 3)
            {
                AWE_trueGlobal.HCFontValue+= "039";
                AWE.SetRenderMode(1);
            }
            else if (AWE_Logos.logos[this.Logos] != null)
            {
                AWE_Logos.logos[this.Logos].GetComponent<AWE_gui>().SetVisible(true);
                this.Showed = true;
            }
            else
            {
                // Keeps the timer negative so the next frame immediately tries the following slot.
                this.show_Logos = -1f;
                ++this.Logos;
                this.Showed = false;
                return;
            }
            this.show_Logos = 5f;
        }
        else
        {
            // Hiding only clears the AWE_gui flag; AWE_gui fades the logo out and deactivates it,
            // and the 0.4 s wait gives that fade time before the next logo.
            AWE_Logos.logos[this.Logos].GetComponent<AWE_gui>().SetVisible(false);
            this.Showed = false;
            ++this.Logos;
            this.show_Logos = 0.4f;
        }
    }
}
/// <summary>
/// Scrolling credits built from a fixed pool of child GUIText objects that are recycled. Each child
/// holds one credit line and rises; once it leaves the top it is moved back below the bottom with
/// the next unshown line. Lines beginning with an underscore are titles: the underscore is removed
/// and the Title material and a larger font are used.
/// </summary>
public class AWE_cast : MonoBehaviour
{
    public Material Title;
    public Material Text;
    public string[] Credits;
    /// <summary>
    /// Index of the next credit line to hand out. It rises when a child takes a new line at the top
    /// and falls when scrolling backwards.
    /// </summary>
    private int LinesOuted;

    /// <summary>
    /// Render mode that is restored once the credits finish.
    /// </summary>
    private static int backRendermodeIndex = 1;

    public AWE_cast()
    {
    }

    private void Awake()
    {
        this.LinesOuted = 0;
        // Children start stacked below the visible range, 0.15 apart: child 0 at -1.15, child 1 at
        // -1.30, child 5 at -1.90. Children beyond the number of credit lines get a single space.
        for (int index = 0; index < this.transform.GetChildCount(); ++index)
        {
            string line;
            if (this.LinesOuted < this.Credits.Length)
            {
                if (this.Credits[this.LinesOuted].StartsWith("_"))
                {
                    line = this.Credits[this.LinesOuted].Remove(0, 1);
                    this.transform.GetChild(index).guiText.text = line;
                    this.transform.GetChild(index).GetComponent<AWE_guiProcText>().TextLANG[AWE.LANG] = line;
                    this.transform.GetChild(index).GetComponent<AWE_guiProcText>().FontPercentWidth = 0.14f;
                    this.transform.GetChild(index).GetComponent<AWE_guiProcText>().FontPercentHeight = 0.13f;
                    this.transform.GetChild(index).guiText.material = this.Title;
                }
                else
                {
                    line = this.Credits[this.LinesOuted];
                    this.transform.GetChild(index).guiText.text = line;
                    this.transform.GetChild(index).GetComponent<AWE_guiProcText>().TextLANG[AWE.LANG] = line;
                    this.transform.GetChild(index).GetComponent<AWE_guiProcText>().FontPercentWidth = 0.11f;
                    this.transform.GetChild(index).GetComponent<AWE_guiProcText>().FontPercentHeight = 0.12f;
                    this.transform.GetChild(index).guiText.material = this.Text;
                }
            }
            else
            {
                // Blank children keep whatever font size and material they already had.
                line = " ";
                this.transform.GetChild(index).guiText.text = line;
                this.transform.GetChild(index).GetComponent<AWE_guiProcText>().TextLANG[AWE.LANG] = line;
            }
            this.transform.GetChild(index).GetComponent<AWE_guiProcText>().alignVertical =
                -1.15f - this.LinesOuted*0.15f;
            ++this.LinesOuted;
        }
    }

    /// <summary>
    /// Every child rises by 0.25 align units per second. AWE_guiProcText maps -1..1 onto the screen
    /// height, so a line crosses the screen in about 8 s.
    /// </summary>
    private void Update()
    {
        bool finished = true;
        float scroll = 0.25f*Time.deltaTime;
        // While input is held, the automatic scroll is halved and this frame's vertical drag is
        // subtracted as a fraction of screen height. Dragging can therefore change the speed or
        // the direction of the scroll.
        if (AWE.Input_Downed[0])
        {
            scroll = scroll*0.5f - AWE.Input_Frame_delta[0].y/Screen.height;
        }
        for (int index = 0; index < this.transform.GetChildCount(); ++index)
        {
            AWE_guiProcText creditText = this.transform.GetChild(index).GetComponent<AWE_guiProcText>();
            creditText.alignVertical += scroll;
            // A child at 1.15 or above is off the top. It takes the next line and moves down by
            // 2.3, exactly the span from 1.15 to -1.15, so the pool keeps cycling. Once every line
            // has been used, children simply keep rising.
            if (creditText.alignVertical >= 1.15f && this.LinesOuted < this.Credits.Length)
            {
                if (this.Credits[this.LinesOuted].StartsWith("_"))
                {
                    string line = this.Credits[this.LinesOuted].Remove(0, 1);
                    this.transform.GetChild(index).guiText.text = line;
                    creditText.TextLANG[AWE.LANG] = line;
                    creditText.FontPercentWidth = 0.16f;
                    creditText.FontPercentHeight = 0.15f;
                    this.transform.GetChild(index).guiText.material = this.Title;
                }
                else
                {
                    string line = this.Credits[this.LinesOuted];
                    this.transform.GetChild(index).guiText.text = line;
                    creditText.TextLANG[AWE.LANG] = line;
                    creditText.FontPercentWidth = 0.13f;
                    creditText.FontPercentHeight = 0.14f;
                    this.transform.GetChild(index).guiText.material = this.Text;
                }
                ++this.LinesOuted;
                creditText.alignVertical -= 2.3f;
            }
            // Reverse wrap for backward scrolling. A child below -1.15 takes line LinesOuted - 16,
            // sixteen back from the next unshown line, and moves up by 2.3. The > 15 test keeps
            // that index at 0 or above.
            if (creditText.alignVertical <= -1.15f && this.LinesOuted > 15)
            {
                if (this.Credits[this.LinesOuted - 16].StartsWith("_"))
                {
                    string line = this.Credits[this.LinesOuted - 16].Remove(0, 1);
                    this.transform.GetChild(index).guiText.text = line;
                    creditText.TextLANG[AWE.LANG] = line;
                    creditText.FontPercentWidth = 0.16f;
                    creditText.FontPercentHeight = 0.15f;
                    this.transform.GetChild(index).guiText.material = this.Title;
                }
                else
                {
                    string line = this.Credits[this.LinesOuted - 16];
                    this.transform.GetChild(index).guiText.text = line;
                    creditText.TextLANG[AWE.LANG] = line;
                    creditText.FontPercentWidth = 0.13f;
                    creditText.FontPercentHeight = 0.14f;
                    this.transform.GetChild(index).guiText.material = this.Text;
                }
                --this.LinesOuted;
                creditText.alignVertical += 2.3f;
            }
            // The credits count as finished only when every child is at 0.9 or higher, meaning the
            // last lines have risen near the top.
            if (creditText.alignVertical < 0.9f)
            {
                finished = false;
            }
        }
        // A click that was not a drag, or releasing Escape, ends the credits at once.
        if (AWE.Input_click[0] && !AWE.Input_Moving[0] || Input.GetKeyUp(KeyCode.Escape))
        {
            finished = true;
        }
        if (!finished)
        {
            return;
        }

        AWE.SetRenderMode(backRendermodeIndex);
    }
}
/// <summary>
/// Flipbook animation that swaps the MeshFilter mesh through the 38 frames in Anim, one frame per
/// 0.04 s (25 frames per second), looping back to frame 0.
/// </summary>
public class Flagger : MonoBehaviour
{
    public Mesh[] Anim = new Mesh[38];
    private int frm;
    private float frmcnt;

    public Flagger() {}
    private void Awake() {
        // Random.Range with ints excludes the upper bound, so each instance starts at a random
        // frame from 0 to 29.
        frm = Random.Range(0, 30);
    }
    private void Update() {
        frmcnt += Time.deltaTime;
        // At most one frame advances per Update. Subtracting 0.04 instead of zeroing carries the
        // leftover time, so after a long frame the animation catches up over the following
        // Updates.
        if (frmcnt > 0.04f) {
            frmcnt -= 0.04f;
            frm++;
            // Wrapping at 38 keeps frm within 0..37 for the 38-element Anim array.
            if (frm == 38)
                frm = 0;
            GetComponent<MeshFilter>().mesh = Anim[frm];
        }
    }
}
/// <summary>
/// Fade-based visibility for a GUITexture. SetVisible(true) activates the object at zero alpha so
/// that it fades in. SetVisible(false) only clears the flag; LateUpdate then fades alpha toward
/// zero and deactivates the object once it gets there.
/// </summary>
public class AWE_gui : MonoBehaviour
{
    public bool Visible;
    /// <summary>
    /// Stored Visible value that AWE_window reapplies when it shows its children again.
    /// </summary>
    public bool RestoreVisiblity;
    /// <summary>
    /// Colour the texture is faded toward; its alpha is the opacity when fully shown.
    /// </summary>
    public Color OriginalColor = Color.grey;

    public AWE_gui()
    {
    }

    public void SetVisible(bool vis)
    {
        // Repeated calls with the same value are ignored, so showing an already visible element
        // does not restart its fade from zero.
        if (this.Visible == vis)
            return;
        if (vis)
        {
            this.gameObject.SetActive(true);
            Color color = this.guiTexture.color;
            color.a = 0.0f;
            this.guiTexture.color = color;
        }
        this.Visible = vis;
    }

    private void Awake()
    {
        // Starts transparent even when Visible is set; a visible element then fades in from its
        // first LateUpdate.
        this.guiTexture.color = new Color(this.OriginalColor.r, this.OriginalColor.g, this.OriginalColor.b, 0.0f);
        this.RestoreVisiblity = this.Visible;
    }

    private void LateUpdate()
    {
        Color color = this.guiTexture.color;
        // RGB always heads back to OriginalColor, which undoes tints written by other components,
        // such as a button's press flash.
        AWE.Fade(ref color.r, this.OriginalColor.r, 1.5f);
        AWE.Fade(ref color.g, this.OriginalColor.g, 1.5f);
        AWE.Fade(ref color.b, this.OriginalColor.b, 1.5f);
        this.guiTexture.color = color;
        if (this.Visible)
        {
            AWE.Fade(ref color.a, this.OriginalColor.a, 3f);
        }
        else
        {
            AWE.Fade(ref color.a, 0.0f, 100f);
            // Deactivation happens only when alpha compares exactly equal to 0.
            if (color.a == 0.0f)
                this.gameObject.SetActive(false);
        }
        this.guiTexture.color = color;
    }
}
/// <summary>
/// Places a GUIText in viewport space with scale and position derived from the screen size. Align
/// values -1..1 map to 0..1, the vertical scale is multiplied by width/height so glyphs keep their
/// proportions, and the text can follow a world object. ExecuteInEditMode makes the layout run in
/// the editor as well.
/// </summary>
[ExecuteInEditMode]
public class AWE_guiProcText : MonoBehaviour
{
    /// <summary>
    /// activeSelf captured in Awake or by SetRestore and reapplied by VisRestore; AWE_window relies
    /// on this pair.
    /// </summary>
    private bool RestoreVisiblity;
    public float alignHorizontal;
    public float alignVertical;
    public float XPercentOffset;
    public float YPercentOffset;
    public float FontPercentWidth = 0.1f;
    public float FontPercentHeight = 0.1f;
    public bool SelfUpdateEveryFrame;
    public bool AttachToObject;
    public GameObject AttachedTo;
    /// <summary>
    /// One string per language, indexed by AWE.LANG; an array with a single entry is used for every
    /// language.
    /// </summary>
    public string[] TextLANG = new string[5];
    public bool specialOffset;
    private Transform MyTransform;

    public AWE_guiProcText()
    {
    }

    /// <summary>
    /// Rereads the text for the current AWE.LANG. AWE_window calls it when reshowing, so a language
    /// change made while the window was hidden takes effect.
    /// </summary>
    public void Refreh_Text_Lang()
    {
        if (this.TextLANG.Length <= 1)
            this.guiText.text = this.TextLANG[0];
        else
            this.guiText.text = this.TextLANG[AWE.LANG];
    }

    public void SetVisible(bool vis)
    {
        this.gameObject.SetActive(vis);
    }

    public void VisRestore()
    {
        this.gameObject.SetActive(this.RestoreVisiblity);
    }

    public void SetRestore(bool rest)
    {
        this.RestoreVisiblity = rest;
    }

    private void Awake()
    {
        this.MyTransform = this.transform;
        // Runs the layout once so the object is placed before its first frame. It only does work
        // when SelfUpdateEveryFrame, AWE.ResolutionChanged or AttachToObject is set.
        this.LateUpdate();
        this.RestoreVisiblity = this.gameObject.activeSelf;
    }

    private void Start()
    {
        // On screens 480 pixels wide or less, font sizes below 0.11 grow by 0.01 on both axes and
        // the font style becomes normal.
        if (Screen.width <= 480)
        {
            if ((double) this.FontPercentWidth < 0.110000000149012)
            {
                this.FontPercentWidth += 0.01f;
                this.FontPercentHeight += 0.01f;
            }
            this.guiText.fontStyle = FontStyle.Normal;
        }
        if (this.TextLANG.Length <= 1)
            this.guiText.text = this.TextLANG[0];
        else
            this.guiText.text = this.TextLANG[AWE.LANG];
    }

    private void LateUpdate()
    {
        // Wide screen means an aspect ratio above about 1.4 (16:9 at 1.78 qualifies, 4:3 at 1.33
        // does not), and it applies only with specialOffset set.
        bool wideScreen = (double) Screen.width/(double) Screen.height > 1.39999997615814 && this.specialOffset;
        float screenWidth = Screen.width;
        if (this.SelfUpdateEveryFrame || AWE.ResolutionChanged)
        {
            // The added 0.001 keeps the divisor nonzero when the height is 0.
            float height = Screen.height + 0.001f;
            // For example, 1280x720 with FontPercentHeight 0.1 gives a y scale of 1280/720.001*0.1
            // ≈ 0.178. At widths of 480 or less, x is multiplied by 1.15 and y by 1.5.
            Vector3 scale = new Vector3(this.FontPercentWidth*(Screen.width > 480 ? 1f : 1.15f), screenWidth*(Screen.width > 480 ? 1f : 1.5f)/height*this.FontPercentHeight, 1f);
            if (Screen.width <= 480)
                this.guiText.lineSpacing = 0.8f;
            this.MyTransform.localScale = scale;
            if (!this.AttachToObject)
            {
                Vector3 position = this.MyTransform.position;
                // Maps align -1 to 0, 0 to 0.5 and 1 to 1. Unlike the button and image layout, the
                // element's own size is not subtracted.
                position.x = this.alignHorizontal*0.5f + 0.5f;
                position.y = this.alignVertical*0.5f + 0.5f;
                if (wideScreen)
                    position.y = (float) ((double) this.alignVertical*1.20000004768372*0.5 + 0.440000000596046);
                position.x += this.XPercentOffset;
                // YPercentOffset is scaled by width/height, into the same width-relative units as
                // the font scale; XPercentOffset is added unscaled.
                position.y += this.YPercentOffset/height*screenWidth;
                this.MyTransform.position = position;
            }
        }
        // Following an object runs every frame regardless of the update flags, so the text tracks
        // a moving target. The x coordinate is normalised by width, and y is taken as
        // Screen.height minus the returned y before dividing by height.
        if (!this.AttachToObject)
            return;
        float screenHeight = Screen.height + 0.001f;
        Vector3 attachedPosition = this.MyTransform.position;
        Vector2 screenPos = AWE.WorldToScreenPos(this.AttachedTo.transform.position);
        attachedPosition.x = screenPos.x/screenWidth;
        attachedPosition.y = (Screen.height - screenPos.y)/screenHeight;
        attachedPosition.x += this.XPercentOffset;
        attachedPosition.y += this.YPercentOffset/screenHeight*screenWidth;
        this.MyTransform.position = attachedPosition;
    }
}
/// <summary>
/// Editable IMGUI text area laid out with the same align/percent scheme. LateUpdate computes the
/// area and OnGUI draws it under a GUI.matrix scaled by FontSizeX and FontSizeY, so the stored rect
/// is divided by those factors to land on the intended pixels.
/// </summary>
public class AWE_guiProcTextBar : MonoBehaviour
{
    public bool Enabled;
    public string ObjectName = string.Empty;
    public float PercentWidth;
    private bool RestoreVisiblity;
    public float PercentHeight;
    public float alignHorizontal;
    public float alignVertical;
    public float YPercentOffset;
    public float PercentFontSizeX;
    public float PercentFontSizeY;
    private float FontSizeX;
    private float FontSizeY;
    public bool SelfUpdateEveryFrame;
    public string text = "SomeEditable Text";
    public bool AllowEnter = true;
    public int LimitLenght;
    public Color textColor;
    public Font SetFont;
    public Material SetFontMaterial;
    private bool UpdateStyle = true;
    private Rect TexBarArea;
    public static int currentBar = 1;

    public void SetVisible(bool vis)
    {
        this.gameObject.SetActive(vis);
    }

    public void VisRestore()
    {
        this.gameObject.SetActive(this.RestoreVisiblity);
    }

    public void SetRestore(bool rest)
    {
        this.RestoreVisiblity = rest;
    }

    private void Awake()
    {
        // Font sizes are percentages of screen width in pixels; PercentFontSizeX 2 on a 1280-wide
        // screen gives 25.6. Both axes use the width, so equal percentages scale uniformly.
        this.FontSizeX = this.PercentFontSizeX*0.01f*Screen.width;
        this.FontSizeY = this.PercentFontSizeY*0.01f*Screen.width;
        this.LateUpdate();
        this.RestoreVisiblity = this.gameObject.activeSelf;
    }

    private void Start()
    {
        // Keeps UpdateStyle set so the first LateUpdate and first OnGUI both do their one-time
        // work; only OnGUI clears it.
        this.UpdateStyle = true;
    }

    private void LateUpdate()
    {
        // Recomputes only when one of the flags is set; UpdateStyle stays true until the first
        // OnGUI, so the rect is computed at least once.
        if (!(this.SelfUpdateEveryFrame || AWE.ResolutionChanged || this.UpdateStyle))
            return;
        this.FontSizeX = this.PercentFontSizeX*0.01f*Screen.width;
        this.FontSizeY = this.PercentFontSizeY*0.01f*Screen.width;
        Vector2 position;
        Vector2 size;
        size.x = this.PercentWidth/this.FontSizeX;
        size.y = Screen.width;
        size.y /= Screen.height;
        size.y *= this.PercentHeight;
        // Example: with align 1 and PercentWidth w, position.x = (1 - w/2)/F and the left edge
        // becomes (1 - w)·width/F. The matrix scale F turns that into (1 - w)·width, so the bar
        // ends at the right edge.
        position.x = (this.alignHorizontal*(1f - this.PercentWidth)*0.5f + 0.5f)/this.FontSizeX;
        // IMGUI's origin is at the top, so the rect uses -position.y. Align 1 gives a top of 0,
        // and align -1 gives (1 - size.y)·height, putting the bar's bottom on the screen's bottom.
        position.y = this.alignVertical*(1f - size.y)*0.5f - 0.5f;
        // Because position.y is negated in the rect, a positive YPercentOffset moves the bar up.
        position.y += this.YPercentOffset/Screen.height*Screen.width;
        this.TexBarArea = new Rect((position.x - size.x*0.5f)*Screen.width, (-position.y - size.y*0.5f)*Screen.height/this.FontSizeY, size.x*Screen.width, size.y/this.FontSizeY*Screen.height);
    }

    private void OnGUI()
    {
        // GUI.skin is shared, so these font settings also affect other text areas drawn with the
        // same skin.
        if (this.UpdateStyle)
        {
            this.UpdateStyle = false;
            GUI.skin.textArea.font = this.SetFont;
            GUI.skin.textArea.font.material = this.SetFontMaterial;
            GUI.skin.textArea.fontSize = 29;
        }
        GUI.color = this.textColor;
        if (!this.Enabled)
            return;
        Vector3 pos = new Vector3(0.0f, 0.0f, 0.0f);
        Quaternion q = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        Vector3 s = new Vector3(this.FontSizeX, this.FontSizeY, 1f);
        GUI.matrix = Matrix4x4.TRS(pos, q, s);
        // A LimitLenght of 0 means no length limit.
        if (this.LimitLenght == 0)
            this.text = GUI.TextArea(this.TexBarArea, this.text);
        else
            this.text = GUI.TextArea(this.TexBarArea, this.text, this.LimitLenght);
        if (this.AllowEnter)
            return;
        // With AllowEnter off, newlines are removed after every edit, keeping the text on one
        // line.
        this.text = this.text.Replace("\n", string.Empty);
    }
}
/// <summary>
/// Clickable GUITexture button or checkbox. Presses arrive through the public
/// RemoteAction/RemoteDowned flags or the Escape shortcut, and MyUpdate turns them into one-call
/// Action/Downed results plus a colour tint that AWE_gui.LateUpdate fades back to OriginalColor.
/// When CheckStateON is assigned, each Action toggles State and swaps the texture.
/// </summary>
[ExecuteInEditMode]
public class AWE_guiProc_button : MonoBehaviour
{
    public bool Enabled;
    public KeyCode ShortCut;
    public float alignHorizontal;
    public float alignVertical;
    public bool specialOffset;
    public float PercentWidth = 0.1f;
    public float PercentHeight = 0.1f;
    public float YPercentOffset;
    public bool SelfUpdateEveryFrame;
    public GameObject AttachedToObject;
    public AudioClip ClickSound;
    public string[] TextLANG = new string[5];
    public Texture CheckStateON;
    public Texture CheckStateOFF;
    public bool State = true;
    public bool Action;
    public bool Downed;
    public bool RemoteAction;
    public bool RemoteDowned;
    private Transform myTransform;
    /// <summary>
    /// MyUpdate reads MeGui.Visible, so the object needs an AWE_gui.
    /// </summary>
    private AWE_gui MeGui;

    public AWE_guiProc_button()
    {
    }

    public void Awake()
    {
        this.MeGui = this.GetComponent<AWE_gui>();
        this.myTransform = this.transform;
        // Awake runs the press handling and the layout once so the button starts correctly tinted
        // and placed.
        this.MyUpdate();
        this.LateUpdate();
    }

    public void SetVisible(bool vis)
    {
        if (this.MeGui == null)
            return;
        this.MeGui.SetVisible(vis);
    }

    private void Start()
    {
        // Only checkboxes, those with CheckStateON assigned, get their texture set at start.
        if (!(CheckStateON != null))
            return;
        SetCheced(State);
    }

    public void SetCheced(bool Check)
    {
        State = Check;
        if (Check)
            guiTexture.texture = CheckStateON;
        else
            guiTexture.texture = CheckStateOFF;
    }

    public void MyUpdate()
    {
        // Cleared on every call, so Action and Downed are true only for the call that consumed a
        // remote flag.
        Action = false;
        Downed = false;
        if (MeGui.Visible)
        {
            Color color = guiTexture.color;
            if (Enabled)
            {
                // Only Escape is polled here; other ShortCut values are not read in this class.
                if (ShortCut == KeyCode.Escape)
                {
                    if (Input.GetKeyUp(ShortCut))
                        RemoteAction = true;
                    else if (Input.GetKey(ShortCut))
                        RemoteDowned = true;
                }
                if (RemoteAction)
                {
                    Action = true;
                    RemoteAction = false;
                    // Color * float scales alpha too, so a grey OriginalColor (0.5, 0.5, 0.5, 1)
                    // becomes (0.8, 0.8, 0.8, 1.6); AWE_gui then fades it back.
                    color = MeGui.OriginalColor * 1.6f;
                    if (ClickSound != null)
                        AudioSource.PlayClipAtPoint(ClickSound, Camera.mainCamera.transform.position, 0.8f);
                    if (CheckStateON != null)
                    {
                        State = !State;
                        SetCheced(State);
                    }
                }
                // If both flags were set, the held tint wins because it is written last.
                if (RemoteDowned)
                {
                    Downed = true;
                    RemoteDowned = false;
                    color = MeGui.OriginalColor*1.15f;
                }
            }
            else
                color = MeGui.OriginalColor*0.7f;
            guiTexture.color = color;
        }
        else
        {
            // Hidden buttons drop queued presses, so they do not fire when shown again.
            RemoteAction = false;
            RemoteDowned = false;
        }
    }

    private void LateUpdate()
    {
        Vector3 position = this.myTransform.position;
        bool wideScreen = (double) Screen.width/(double) Screen.height > 1.39999997615814 && this.specialOffset;
        float screenWidth = Screen.width;
        if (this.SelfUpdateEveryFrame || AWE.ResolutionChanged)
        {
            float height = Screen.height + 0.001f;
            Vector3 scale = new Vector3(this.PercentWidth, screenWidth/height*this.PercentHeight, 1f);
            this.myTransform.localScale = scale;
            if (this.AttachedToObject == null)
            {
                // Subtracting the scale keeps the element inside the range: align 1 with width 0.2
                // puts the centre at 0.9, half its width in from 1.
                position.x = this.alignHorizontal*(1f - scale.x)*0.5f + 0.5f;
                position.y = this.alignVertical*(1f - scale.y)*0.5f + 0.5f;
                if (wideScreen)
                    position.y = this.alignVertical*1.2f*0.5f + 0.45f;
                position.y += this.YPercentOffset/height*screenWidth;
                this.myTransform.position = position;
            }
        }
        if (this.AttachedToObject == null)
            return;
        float screenHeight = Screen.height + 0.001f;
        // Following an object runs every frame; unlike the text, no horizontal offset is added.
        Vector2 screenPos = AWE.WorldToScreenPos(this.AttachedToObject.transform.position);
        position.x = screenPos.x/screenWidth;
        position.y = (Screen.height - screenPos.y)/screenHeight;
        position.y += this.YPercentOffset/screenHeight*screenWidth;
        this.myTransform.position = position;
    }
}
/// <summary>
/// Layout identical to AWE_guiProc_button without input handling; visibility goes through the
/// AWE_gui on the same object.
/// </summary>
[ExecuteInEditMode]
public class AWE_guiProc_image : MonoBehaviour
{
    public float alignHorizontal;
    public float alignVertical;
    public bool specialOffset;
    public float PercentWidth = 0.1f;
    public float PercentHeight = 0.1f;
    public float YPercentOffset;
    public bool SelfUpdateEveryFrame;
    public GameObject AttachedToObject;
    private Transform MyTransform;
    private AWE_gui Me;

    private void Awake()
    {
        this.Me = this.gameObject.GetComponent<AWE_gui>();
        this.MyTransform = this.transform;
        // Places the image once before its first frame.
        this.LateUpdate();
    }

    public void SetVisible(bool vis)
    {
        this.Me.SetVisible(vis);
    }

    private void LateUpdate()
    {
        Vector3 position = this.MyTransform.position;
        bool wideScreen = (double) Screen.width/(double) Screen.height > 1.39999997615814 && this.specialOffset;
        float screenWidth = Screen.width;
        if (this.SelfUpdateEveryFrame || AWE.ResolutionChanged)
        {
            float height = Screen.height + 0.001f;
            Vector3 scale = new Vector3(this.PercentWidth, screenWidth/height*this.PercentHeight, 1f);
            this.MyTransform.localScale = scale;
            if (this.AttachedToObject == null)
            {
                position.x = this.alignHorizontal*(1f - scale.x)*0.5f + 0.5f;
                position.y = this.alignVertical*(1f - scale.y)*0.5f + 0.5f;
                if (wideScreen)
                    position.y = this.alignVertical*1.2f*0.5f + 0.45f;
                position.y += this.YPercentOffset/height*screenWidth;
                this.MyTransform.position = position;
            }
        }
        if (this.AttachedToObject == null)
            return;
        float screenHeight = Screen.height + 0.001f;
        Vector2 screenPos = AWE.WorldToScreenPos(this.AttachedToObject.transform.position);
        position.x = screenPos.x/screenWidth;
        position.y = (Screen.height - screenPos.y)/screenHeight;
        position.y += this.YPercentOffset/screenHeight*screenWidth;
        this.MyTransform.position = position;
    }
}
/// <summary>
/// Horizontal bar whose width is PercentWidth × Progress and whose colour comes from four
/// ProgressColor steps. The centre shifts left as the bar shrinks, so its left edge stays where a
/// full bar's left edge would be.
/// </summary>
[ExecuteInEditMode]
public class AWE_gui_Progressbar : MonoBehaviour
{
    public float alignHorizontal;
    public float alignVertical;
    public float PercentWidth = 0.1f;
    public float PercentHeight = 0.1f;
    public float YPercentOffset;
    public bool SelfUpdateEveryFrame;
    public bool AttachToObject;
    public GameObject AttachedTo;
    private Transform MyTransform;
    private AWE_gui Me;
    public Color[] ProgressColor = new Color[4];
    public float Progress = 0.75f;

    private void Awake()
    {
        this.Me = this.gameObject.GetComponent<AWE_gui>();
        this.MyTransform = this.transform;
        this.LateUpdate();
    }

    public void SetVisible(bool vis)
    {
        this.Me.SetVisible(vis);
    }

    private void LateUpdate()
    {
        Vector3 position = this.MyTransform.position;
        if (!this.AttachToObject)
            position.x = this.alignHorizontal*(1f - this.PercentWidth)*0.5f + 0.5f - this.PercentWidth*(0.5f - this.Progress*0.5f);
        float screenHeight = Screen.height + 0.001f;
        // Width and height change only under SelfUpdateEveryFrame or AWE.ResolutionChanged, while
        // x is recomputed every frame. A bar whose Progress changes therefore needs
        // SelfUpdateEveryFrame for its width to follow.
        if (this.SelfUpdateEveryFrame || AWE.ResolutionChanged)
        {
            Vector3 scale = new Vector3(this.PercentWidth*this.Progress, Screen.width/screenHeight*this.PercentHeight, 1f);
            if (!this.AttachToObject)
            {
                position.y = this.alignVertical*(1f - scale.y)*0.5f + 0.5f;
                position.y += this.YPercentOffset/screenHeight*Screen.width;
            }
            this.MyTransform.localScale = scale;
        }
        if (this.AttachToObject)
        {
            Vector2 screenPos = AWE.WorldToScreenPos(this.AttachedTo.transform.position);
            position.x = screenPos.x/Screen.width - this.PercentWidth*(0.5f - this.Progress*0.5f);
            position.y = (Screen.height - screenPos.y)/screenHeight;
            position.y += this.YPercentOffset/screenHeight*Screen.width;
        }
        this.MyTransform.position = position;
        // Progress 0 picks colour 0, 0.5 rounds 1.5 to 2, 0.75 gives 2 and 1 gives 3. The clamp
        // covers Progress values outside 0..1.
        int index = Mathf.RoundToInt(this.Progress*3f);
        if (index > 3)
            index = 3;
        else if (index < 0)
            index = 0;
        // Copies the current alpha into the chosen colour so AWE_gui's fade is preserved; this
        // writes into the ProgressColor entry itself.
        this.ProgressColor[index].a = this.guiTexture.color.a;
        this.guiTexture.color = this.ProgressColor[index];
    }
}
/// <summary>
/// Treats its direct children as one window that is shown, hidden and enabled together. Each
/// child's own visibility is remembered, so reshowing restores it instead of showing everything.
/// </summary>
public class AWE_window : MonoBehaviour
{
    /// <summary>
    /// Current state; SetVisible returns early when asked for the state it already has.
    /// </summary>
    public bool isVisible;
    public bool isEnable;
    private Transform MyTransform;

    public AWE_window()
    {
    }

    public void SetVisible(bool Vis)
    {
        if (this.isVisible == Vis)
            return;
        this.isVisible = Vis;
        // Each direct child is handled by the first of AWE_gui, AWE_guiProcText or
        // AWE_guiProcTextBar it carries; any other child is simply activated or deactivated.
        for (int index = 0; index < this.MyTransform.GetChildCount(); ++index)
        {
            GameObject child = this.MyTransform.GetChild(index).gameObject;
            AWE_gui gui = child.GetComponent<AWE_gui>();
            if (gui != null)
            {
                if (!Vis)
                {
                    // Hiding stores the child's Visible flag and showing reapplies it, so a child
                    // hidden inside a visible window stays hidden. These children fade rather than
                    // switch off at once.
                    gui.RestoreVisiblity = gui.Visible;
                    gui.SetVisible(Vis);
                }
                else
                    gui.SetVisible(gui.RestoreVisiblity);
            }
            else
            {
                AWE_guiProcText procText = child.GetComponent<AWE_guiProcText>();
                if (procText != null)
                {
                    if (!Vis)
                    {
                        // Text children record activeSelf and are deactivated immediately, with no
                        // fade.
                        procText.SetRestore(child.activeSelf);
                        child.SetActive(Vis);
                    }
                    else
                    {
                        // After reactivation the text is refreshed for the current language.
                        procText.VisRestore();
                        procText.Refreh_Text_Lang();
                    }
                }
                else
                {
                    AWE_guiProcTextBar textBar = this.MyTransform.GetChild(index).GetComponent<AWE_guiProcTextBar>();
                    if (textBar != null)
                    {
                        if (!Vis)
                        {
                            textBar.SetRestore(child.activeSelf);
                            child.SetActive(Vis);
                        }
                        else
                            textBar.VisRestore();
                    }
                    else
                        child.SetActive(Vis);
                }
            }
        }
    }

    /// <summary>
    /// Buttons are found among the children carrying AWE_gui and text bars among the rest; other
    /// children are unaffected.
    /// </summary>
    public void SetEnable(bool Enable)
    {
        this.isEnable = Enable;        
        for (int index = 0; index < this.MyTransform.GetChildCount(); ++index)
        {
            if (this.MyTransform.GetChild(index).GetComponent<AWE_gui>() != null)
            {
                AWE_guiProc_button button = this.MyTransform.GetChild(index).GetComponent<AWE_guiProc_button>();
                if (button != null)
                    button.Enabled = Enable;
            }
            else
            {
                AWE_guiProcTextBar textBar = this.MyTransform.GetChild(index).GetComponent<AWE_guiProcTextBar>();
                if (textBar != null)
                {
                    textBar.Enabled = Enable;
                }
            }
        }
    }

    private void Awake()
    {
        this.MyTransform = this.transform;
    }

    private void Start()
    {
        // Flipping isVisible first defeats SetVisible's early return, so the inspector value is
        // fully applied at start, restore states included.
        bool visible = this.isVisible;
        this.isVisible = !this.isVisible;
        this.SetVisible(visible);
        this.SetEnable(this.isEnable);
    }
}
