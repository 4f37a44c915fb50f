/// <summary>
/// Shows a player profile screen drawn with immediate-mode GUI. Awake copies cash, race counts,
/// uniform, horse count and control mode from GameData's player data into local fields, then builds
/// labels and three touch rectangles; OnGUI redraws from those fields every frame. Uniform, control
/// and shader choices change only the local copies until ok is pressed. Ok writes uniform and
/// control back and saves only if one differs, stores the shader choice in PlayerPrefs, applies it
/// to a scene object and loads the menu scene. A flag switches OnGUI to a second panel whose touch
/// areas open store pages.
/// </summary>
[System.Serializable]
public class Scene_SelChar : UnityEngine.MonoBehaviour
{
    //-----Editor
    public UnityEngine.GUIStyle guibtn;
    public UnityEngine.GUISkin customSkin;
    public UnityEngine.Texture2D someTexture;
    public UnityEngine.Texture2D btndel;
    public UnityEngine.Texture2D btnmais;
    public UnityEngine.Texture2D btnsetaL;
    public UnityEngine.Texture2D btnsetaR;
    public UnityEngine.Texture2D uniform;
    private int money;
    private int vitorias;
    private int corridas;
    /// <summary>
    /// Uniform number, cycled from 1 to 8 by the right-arrow button; it also selects which uniform
    /// texture SetTexture loads.
    /// </summary>
    private int uniforme;
    private int numCavalos;
    /// <summary>
    /// Control mode: 0 shows the "Buttons" label and any other value shows "Tilt". The control
    /// button toggles it between 0 and 1.
    /// </summary>
    private int usaAcc;
    private string btnControlLabel;
    /// <summary>
    /// Shader mode: 1 picks the rim-light shader and 0 the transparent diffuse one. The constructor
    /// default of 1 stays in effect unless PlayerPrefs holds a saved value.
    /// </summary>
    private int usaShader;
    private string btnShaderlLabel;
    /// <summary>
    /// While true, OnGUI draws only the other-apps panel and none of the profile controls.
    /// </summary>
    private bool otherApps;
    /// <summary>
    /// Loaded on the first frame of the other-apps panel and kept for later frames.
    /// </summary>
    private UnityEngine.Texture2D textureOtherBg;
    /// <summary>
    /// Touch areas for the other-apps panel, computed once in Awake from the screen size and not
    /// recomputed afterwards.
    /// </summary>
    private UnityEngine.Rect rectJump;
    private UnityEngine.Rect rectHover;
    private UnityEngine.Rect rectTiger;
    /// <summary>
    /// Larger skins, chosen each frame from GameData's device flags.
    /// </summary>
    public UnityEngine.GUISkin customSkin24;
    public UnityEngine.GUISkin customSkin32;

    public Scene_SelChar()
    {
        this.usaShader = 1;
    }

    /// <summary>
    /// Takes a one-time snapshot of the player data, so the screen shows the values as they were
    /// when the scene loaded.
    /// </summary>
    public virtual void Awake()
    {
        this.usaAcc = 0;
        this.money = (int) GameData.Instance.userData.playerData.cash;
        this.corridas = GameData.Instance.userData.playerData.corridas;
        this.vitorias = GameData.Instance.userData.playerData.vitorias;
        this.uniforme = GameData.Instance.userData.playerData.uniforme;
        this.numCavalos = GameData.Instance.userData.playerData.GetNumHorses();
        this.usaAcc = GameData.Instance.userData.playerData.usaAcceleromter;
        // Labels and the uniform texture depend on usaAcc and uniforme, so these calls must come
        // after those fields are set.
        this.SetBtnControlLabel();
        this.SetTexture();
        // A saved PlayerPrefs value replaces the constructor default only when the key already
        // exists.
        if (UnityEngine.PlayerPrefs.HasKey(("usashader")))
            this.usaShader = UnityEngine.PlayerPrefs.GetInt(("usashader"));
        this.SetBtnShaderLabel();
        // Screen sizes are integer-divided by 10 before scaling. On 1024x768, the 102 and 76 units
        // give x 520.2, y 136.8, width 510 and height 235.6.
        this.rectJump = new UnityEngine.Rect(((UnityEngine.Screen.width/10)*5.1f), ((UnityEngine.Screen.height/10)*1.8f), ((UnityEngine.Screen.width/10)*5), ((UnityEngine.Screen.height/10)*3.1f));
        this.rectTiger = new UnityEngine.Rect(((UnityEngine.Screen.width/10)*0.05f), ((UnityEngine.Screen.height/10)*5.1f), ((UnityEngine.Screen.width/10)*5), ((UnityEngine.Screen.height/10)*3.1f));
        this.rectHover = new UnityEngine.Rect(((UnityEngine.Screen.width/10)*5.1f), ((UnityEngine.Screen.height/10)*5.1f), ((UnityEngine.Screen.width/10)*5), ((UnityEngine.Screen.height/10)*3.1f));
    }

    public virtual void OnGUI()
    {
        // The early return keeps the profile GUI from drawing under the other-apps panel.
        if (this.otherApps)
        {
            this.GUIOtherApps();
            return;
        }
        // The iPad 3 flag is checked before the retina flag, so a device with both flags gets the
        // 32 skin.
        if (GameData.Instance.isIpad3)
            UnityEngine.GUI.skin = this.customSkin32;
        else if (GameData.Instance.isRetina)
            UnityEngine.GUI.skin = this.customSkin24;
        else
            UnityEngine.GUI.skin = this.customSkin;
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), this.someTexture);
        UnityEngine.GUI.Box(new UnityEngine.Rect(((UnityEngine.Screen.width/10)*0.2f), ((UnityEngine.Screen.height/10)*1.5f), ((UnityEngine.Screen.width/10)*6.2f), ((UnityEngine.Screen.height/10)*8)), string.Empty);
        UnityEngine.GUI.Box(new UnityEngine.Rect(((UnityEngine.Screen.width/10)*6.4f), ((UnityEngine.Screen.height/10)*1.5f), ((UnityEngine.Screen.width/10)*3.4f), ((UnityEngine.Screen.height/10)*7)), string.Empty);
        UnityEngine.GUI.Box(new UnityEngine.Rect(((UnityEngine.Screen.width/10)*6.6f), ((UnityEngine.Screen.height/10)*2), ((UnityEngine.Screen.width/10)*3), ((UnityEngine.Screen.height/10)*4)), this.uniform);
        // The click result is ignored, so this button only serves as a heading.
        UnityEngine.GUI.Button(new UnityEngine.Rect(((UnityEngine.Screen.width/10)*1.3f), ((UnityEngine.Screen.height/10)*2), ((UnityEngine.Screen.width/10)*4), ((UnityEngine.Screen.height/10)*1.2f)), ("Player Profile"));
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(((UnityEngine.Screen.width/10)*6.6f), ((UnityEngine.Screen.height/10)*8.5f), ((UnityEngine.Screen.width/10)*3), ((UnityEngine.Screen.height/10)*1.2f)), ("ok")))
        {
            // Compares the edited local copies with the stored values, so SaveData runs only when
            // the uniform or control mode has changed.
            if (this.uniforme != GameData.Instance.userData.playerData.uniforme || this.usaAcc != GameData.Instance.userData.playerData.usaAcceleromter)
            {
                GameData.Instance.userData.playerData.uniforme = this.uniforme;
                GameData.Instance.userData.playerData.usaAcceleromter = this.usaAcc;
                GameData.Instance.SaveData();
            }
            // The shader choice goes to PlayerPrefs on every ok, whether or not it changed.
            UnityEngine.PlayerPrefs.SetInt(("usashader"), this.usaShader);
            // Applies the shader to the object in the current scene before the level change.
            this.SetShader();
            this.GetComponent<UnityEngine.AudioSource>().Play();
            UnityEngine.Application.LoadLevel("Scene_Menu");
        }
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(((UnityEngine.Screen.width/10)*6.6f), ((UnityEngine.Screen.height/10)*6), ((UnityEngine.Screen.width/10)*3), ((UnityEngine.Screen.height/10)*1.2f)), this.btnsetaR))
        {
            this.GetComponent<UnityEngine.AudioSource>().Play();
            // Wraps from 8 back to 1: pressing at 8 gives 9, which resets to 1.
            this.uniforme++;
            if (this.uniforme > 8)
                this.uniforme = 1;
            // Reloads the preview texture so the uniform box shows the new number this frame.
            this.SetTexture();
        }
        // Positions inside this group are relative to its top-left corner, so the rows below start
        // at 0.
        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(((UnityEngine.Screen.width/10)*1.3f), ((UnityEngine.Screen.height/10)*3.2f), ((UnityEngine.Screen.width/10)*4.8f), ((UnityEngine.Screen.height/10)*6)));
        UnityEngine.GUI.Box(new UnityEngine.Rect(((UnityEngine.Screen.width/10)*0), ((UnityEngine.Screen.height/10)*0), ((UnityEngine.Screen.width/10)*4.8f), ((UnityEngine.Screen.height/10)*1)), ("Money: $" + this.money));
        UnityEngine.GUI.Box(new UnityEngine.Rect(((UnityEngine.Screen.width/10)*0), ((UnityEngine.Screen.height/10)*1), ((UnityEngine.Screen.width/10)*4.8f), ((UnityEngine.Screen.height/10)*1)), ("Horses: " + this.numCavalos));
        UnityEngine.GUI.Box(new UnityEngine.Rect(((UnityEngine.Screen.width/10)*0), ((UnityEngine.Screen.height/10)*2), ((UnityEngine.Screen.width/10)*4.8f), ((UnityEngine.Screen.height/10)*1)), ("Races Held: " + this.corridas));
        UnityEngine.GUI.Box(new UnityEngine.Rect(((UnityEngine.Screen.width/10)*0), ((UnityEngine.Screen.height/10)*3), ((UnityEngine.Screen.width/10)*4.8f), ((UnityEngine.Screen.height/10)*1)), ("Races won: " + this.vitorias));
        UnityEngine.GUI.Box(new UnityEngine.Rect(((UnityEngine.Screen.width/10)*0), ((UnityEngine.Screen.height/10)*4), ((UnityEngine.Screen.width/10)*2f), ((UnityEngine.Screen.height/10)*1)), ("Control: "));
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(((UnityEngine.Screen.width/10)*2f), ((UnityEngine.Screen.height/10)*4), ((UnityEngine.Screen.width/10)*2.8f), ((UnityEngine.Screen.height/10)*1)), this.btnControlLabel))
        {
            // Toggles the local copy only; the stored value changes when ok is pressed.
            if (this.usaAcc == 0)
                this.usaAcc = 1;
            else
                this.usaAcc = 0;
            this.SetBtnControlLabel();
        }
        UnityEngine.GUI.Box(new UnityEngine.Rect(((UnityEngine.Screen.width/10)*0), ((UnityEngine.Screen.height/10)*5), ((UnityEngine.Screen.width/10)*2f), ((UnityEngine.Screen.height/10)*1)), ("Shader: "));
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(((UnityEngine.Screen.width/10)*2f), ((UnityEngine.Screen.height/10)*5), ((UnityEngine.Screen.width/10)*2.8f), ((UnityEngine.Screen.height/10)*1)), this.btnShaderlLabel))
        {
            // Toggles the local shader choice, which ok later saves and applies.
            if (this.usaShader == 0)
                this.usaShader = 1;
            else
                this.usaShader = 0;
            this.SetBtnShaderLabel();
        }
        UnityEngine.GUI.EndGroup();
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(((UnityEngine.Screen.width/10)*1.3f), ((UnityEngine.Screen.height/10)*0.3f), ((UnityEngine.Screen.width/10)*4), ((UnityEngine.Screen.height/10)*1)), ("More Apps")))
        {
            // Takes effect on the next OnGUI call, which then draws the other-apps panel.
            this.otherApps = true;
        }
    }

    /// <summary>
    /// Draws the other-apps panel over the full screen and reads raw touches against the three
    /// rectangles built in Awake.
    /// </summary>
    public virtual void GUIOtherApps()
    {
        if (this.textureOtherBg == null)
        {
            this.textureOtherBg = ((UnityEngine.Texture2D) UnityEngine.Resources.Load(("Textures/GUI/Apps"), typeof(UnityEngine.Texture2D)));
        }
        // If the texture can't be loaded, the method returns before drawing anything, Ok button
        // included.
        if (this.textureOtherBg == null)
            return;
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), this.textureOtherBg);
        // Clearing the flag returns OnGUI to the profile screen on the next frame.
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(((UnityEngine.Screen.width/10)*3.6f), ((UnityEngine.Screen.height/10)*8.5f), ((UnityEngine.Screen.width/10)*2.8f), ((UnityEngine.Screen.height/10)*1)), ("Ok"), this.guibtn))
            this.otherApps = false;
        // Touch handling runs only when Unity's multi-touch setting is off.
        if (UnityEngine.Input.multiTouchEnabled == false)
        {
            UnityEngine.Vector2 touchPos;
            foreach (UnityEngine.Touch touch in UnityEngine.Input.touches)
            {
                // Touch positions have a bottom-left origin while GUI rects use top-left, so y is
                // flipped before the Contains test.
                touchPos = new UnityEngine.Vector2(touch.position.x, UnityEngine.Screen.height - touch.position.y);
                // The first rectangle that contains a touch opens its store page, and break stops
                // checking the remaining touches.
                if (this.rectJump.Contains(touchPos))
                {
                    UnityEngine.Application.OpenURL(("http://itunes.apple.com/app/Jumping-Horses-Champions/id551407760" + "&mt8"));
                    break;
                }
                if (this.rectHover.Contains(touchPos))
                {
                    UnityEngine.Application.OpenURL(("http://itunes.apple.com/app/Hoverbikes/id497178528" + "&mt8"));
                    break;
                }
                if (this.rectTiger.Contains(touchPos))
                {
                    UnityEngine.Application.OpenURL(("http://itunes.apple.com/app/Samurai-Tiger/id530121558" + "&mt8"));
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Builds the resource path from the uniform number: uniforme 3 gives "Textures/GUI/Jky_S3".
    /// Resources.Load returns null if no such texture exists.
    /// </summary>
    public virtual void SetTexture()
    {
        string fillname = "Jky_S" + this.uniforme;
        this.uniform = ((UnityEngine.Texture2D) UnityEngine.Resources.Load(("Textures/GUI/" + fillname), typeof(UnityEngine.Texture2D)));
    }

    /// <summary>
    /// Starts from "Tilt" and replaces it only when usaAcc is 0.
    /// </summary>
    public virtual void SetBtnControlLabel()
    {
        this.btnControlLabel = "Tilt";
        if (this.usaAcc == 0)
            this.btnControlLabel = "Buttons";
    }

    /// <summary>
    /// Starts from "On" and replaces it only when usaShader is 0.
    /// </summary>
    public virtual void SetBtnShaderLabel()
    {
        this.btnShaderlLabel = "On";
        if (this.usaShader == 0)
            this.btnShaderlLabel = "Off";
    }

    /// <summary>
    /// Finds the target object by name; if it is absent, neither branch changes anything.
    /// </summary>
    public virtual void SetShader()
    {
        UnityEngine.GameObject go = UnityEngine.GameObject.Find("CubeCheval");
        if (this.usaShader == 1)
        {
            if (go != null)
                go.GetComponent<UnityEngine.Renderer>().material.shader = UnityEngine.Shader.Find("Rim Light");
        }
        else
        {
            if (go != null)
                go.GetComponent<UnityEngine.Renderer>().material.shader = UnityEngine.Shader.Find("Transparent/Diffuse");
        }
    }

    /// <summary>
    /// Empty; nothing calls it here.
    /// </summary>
    public virtual void Main()
    {
    }
}
