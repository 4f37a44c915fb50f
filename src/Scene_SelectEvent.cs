/// <summary>
/// Builds a fixed list of fifteen race events in Awake, publishes it to GameData, and lets the
/// player page through it with arrow buttons. OnGUI draws the selected event's details, its record
/// and its registered horses. SetEventData clamps the index and loads the current event's
/// background and saved data. Enter checks the version, then cash, then horse ownership, showing a
/// message for the first check that fails; otherwise it stores the event in GameData and loads the
/// horse-selection scene. Start sets the full-version flag from whether a PlayerPrefs key exists.
/// </summary>
[System.Serializable]
public class Scene_SelectEvent : UnityEngine.MonoBehaviour
{
    //-----Editor
    public UnityEngine.GUISkin customSkin;
    public UnityEngine.GUISkin customSkin2;
    public UnityEngine.Texture2D btnsetaL;
    public UnityEngine.Texture2D btnsetaR;
    /// <summary>
    /// OnGUI draws nothing until Awake has built the events and set this flag.
    /// </summary>
    private bool iniciado;
    /// <summary>
    /// Holds EventoData entries in creation order, so index 0 is the first event.
    /// </summary>
    private UnityScript.Lang.Array arEventos;
    private int idxCorrent;
    /// <summary>
    /// CreateEvents sets this to the first event, so OnGUI has an event before any arrow is
    /// pressed.
    /// </summary>
    private EventoData eventoCorrent;
    private UnityEngine.Texture2D textureBG;
    /// <summary>
    /// Only ever assigned refusal texts, so the last refusal stays on screen while the player pages
    /// through events.
    /// </summary>
    private string msg;
    public UnityEngine.GUISkin customSkin24;
    public UnityEngine.GUISkin customSkin32;

    public Scene_SelectEvent()
    {
        this.arEventos = new UnityScript.Lang.Array();
    }

    public virtual void Awake()
    {
        // CreateEvents must run before SetEventData so that the array holds an entry at index 0.
        this.CreateEvents();
        this.SetEventData();
        // Set last so OnGUI starts drawing only after the events are ready.
        this.iniciado = true;
    }

    public virtual void Start()
    {
        // Only the presence of the key matters; its stored value is never read.
        if (UnityEngine.PlayerPrefs.HasKey((GameData.HORSEPACK)))
            GameData.Instance.isFull = true;
        else
            GameData.Instance.isFull = false;
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        if (!this.iniciado)
            return;
        if (GameData.Instance.isIpad3)
            UnityEngine.GUI.skin = this.customSkin32;
        else if (GameData.Instance.isRetina)
            UnityEngine.GUI.skin = this.customSkin24;
        else
            UnityEngine.GUI.skin = this.customSkin;
        // Reused as the size of each group in turn, first the record panel and then the event
        // panel.
        float bgWidth = 0.0f;
        float bgHeight = 0.0f;
        if (this.textureBG != null)
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), this.textureBG);
        UnityEngine.GUI.Box(new UnityEngine.Rect(((UnityEngine.Screen.width/10)*7f), ((UnityEngine.Screen.height/10)*0.5f), ((UnityEngine.Screen.width/10)*3), ((UnityEngine.Screen.height/10)*1)), ("Money: $" + GameData.Instance.userData.playerData.cash));
        // SetEventData empties this name before LoadEvent runs, so the record panel shows only
        // when LoadEvent fills it in.
        if (this.eventoCorrent.nomeMelhorTempo != string.Empty)
        {
            bgWidth = ((UnityEngine.Screen.width/10)*3f);
            bgHeight = ((UnityEngine.Screen.height/10)*3f);
            UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(((UnityEngine.Screen.width/10)*7f), ((UnityEngine.Screen.height/10)*2f), bgWidth, bgHeight));
            UnityEngine.GUI.Box(new UnityEngine.Rect(((bgWidth*0)), ((bgHeight*0)), ((bgWidth/10)*10), ((bgHeight/10)*10)), string.Empty);
            UnityEngine.GUI.Box(new UnityEngine.Rect(((bgWidth/10)*0.1f), ((bgHeight/10)*3f), ((bgWidth/10)*9.9f), ((bgHeight/10)*3f)), this.eventoCorrent.nomeMelhorTempo);
            // Shows the best time, converted from seconds by GameUtil.secondsToTime.
            UnityEngine.GUI.Label(new UnityEngine.Rect(((bgWidth/10)*0.1f), ((bgHeight/10)*6f), ((bgWidth/10)*9.9f), ((bgHeight/10)*3f)), GameUtil.secondsToTime(this.eventoCorrent.melhorTempo));
            UnityEngine.GUI.EndGroup();
            // Drawn after the group closes, so the "Record" heading sits over the top band of the
            // panel.
            UnityEngine.GUI.Box(new UnityEngine.Rect(((UnityEngine.Screen.width/10)*7f), ((UnityEngine.Screen.height/10)*2f), ((UnityEngine.Screen.width/10)*3), ((UnityEngine.Screen.height/10)*1)), ("Record"));
        }
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(((UnityEngine.Screen.width/10)*4.6f), ((UnityEngine.Screen.height/10)*0.5f), ((UnityEngine.Screen.width/10)*1), ((UnityEngine.Screen.height/10)*1)), this.btnsetaL))
        {
            //-----seta esquerda
            this.GetComponent<UnityEngine.AudioSource>().Play();
            // Can drop to -1. SetEventData resets it to 0 and leaves the shown event as it was.
            this.idxCorrent--;
            this.SetEventData();
        }
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(((UnityEngine.Screen.width/10)*5.8f), ((UnityEngine.Screen.height/10)*0.5f), ((UnityEngine.Screen.width/10)*1), ((UnityEngine.Screen.height/10)*1)), this.btnsetaR))
        {
            //-----seta direita
            this.GetComponent<UnityEngine.AudioSource>().Play();
            // Can pass the last index: at 14, a right press gives 15, which SetEventData clamps
            // back to 14.
            this.idxCorrent++;
            this.SetEventData();
        }
        bgWidth = ((UnityEngine.Screen.width/10)*4.5f);
        bgHeight = ((UnityEngine.Screen.height/10)*8.5f);
        // Left panel for the event details. Its inner positions are tenths of bgWidth and
        // bgHeight, not of the screen.
        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(((UnityEngine.Screen.width/10)*0.1f), ((UnityEngine.Screen.height/10)*0.1f), bgWidth, bgHeight));
        UnityEngine.GUI.Box(new UnityEngine.Rect(((bgWidth*0)), ((bgHeight*0)), ((bgWidth/10)*10), ((bgHeight/10)*10)), string.Empty);
        if (this.eventoCorrent != null)
        {
            UnityEngine.GUI.Box(new UnityEngine.Rect(((bgWidth/10)*0.1f), ((bgHeight/10)*0.1f), ((bgWidth/10)*9.9f), ((bgHeight/10)*1.1f)), this.eventoCorrent.nome);
            UnityEngine.GUI.Label(new UnityEngine.Rect(((bgWidth/10)*0.1f), ((bgHeight/10)*1.4f), ((bgWidth/10)*9), ((bgHeight/10)*0.7f)), ("Prize: $" + this.eventoCorrent.premio));
            UnityEngine.GUI.Label(new UnityEngine.Rect(((bgWidth/10)*0.1f), ((bgHeight/10)*2.1f), ((bgWidth/10)*9), ((bgHeight/10)*0.7f)), ("Register: $" + this.eventoCorrent.custo));
            UnityEngine.GUI.Label(new UnityEngine.Rect(((bgWidth/10)*0.1f), ((bgHeight/10)*2.8f), ((bgWidth/10)*9), ((bgHeight/10)*0.7f)), ("Laps: " + this.eventoCorrent.voltas));
            UnityEngine.GUI.Label(new UnityEngine.Rect(((bgWidth/10)*0.1f), ((bgHeight/10)*3.5f), ((bgWidth/10)*9), ((bgHeight/10)*0.7f)), ("Average Score: " + this.eventoCorrent.pontuacaoMedia));
            UnityEngine.GUI.Label(new UnityEngine.Rect(((bgWidth/10)*0.1f), ((bgHeight/10)*4.2f), ((bgWidth/10)*9), ((bgHeight/10)*0.7f)), ("registered horses: "));
            // The horse list starts at row 4.9 tenths of the panel height and moves down 0.6 per
            // horse, so the third horse sits at 6.1.
            float yBox = 4.9f;
            HorseData cav = null;
            int i = 0;
            for (int idx = 0; idx < eventoCorrent.cavalos.length; ++idx)
            {
                cav = eventoCorrent.cavalos[idx] as HorseData;
                // One-based number for display, so the first horse is shown as "1".
                i = idx + 1;
                UnityEngine.GUI.Label(new UnityEngine.Rect(((bgWidth/10)*0.1f), ((bgHeight/10)*yBox), ((bgWidth/10)*9), ((bgHeight/10)*0.6f)), (i + " " + cav.nome));
                yBox += 0.6f;
            }
        }
        UnityEngine.GUI.EndGroup();
        // Shows the last refusal from the Enter button.
        UnityEngine.GUI.Label(new UnityEngine.Rect((UnityEngine.Screen.width/10), ((UnityEngine.Screen.height/10)*7.9f), ((UnityEngine.Screen.width/10)*5), ((UnityEngine.Screen.height/10)*1.2f)), this.msg);
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(((UnityEngine.Screen.width/10)*0.5f), ((UnityEngine.Screen.height/10)*8.8f), ((UnityEngine.Screen.width/10)*1.5f), ((UnityEngine.Screen.height/10)*1.2f)), ("Cancel")))
        {
            this.GetComponent<UnityEngine.AudioSource>().Play();
            UnityEngine.Application.LoadLevel("Scene_Menu");
        }
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(((UnityEngine.Screen.width/10)*2.2f), ((UnityEngine.Screen.height/10)*8.8f), ((UnityEngine.Screen.width/10)*1.5f), ((UnityEngine.Screen.height/10)*1.2f)), ("Enter")))
        {
            // A negative cash value is raised to 0 before the cost comparison.
            if (!(GameData.Instance.userData.playerData.cash >= 0))
                GameData.Instance.userData.playerData.cash = 0;
            if (this.eventoCorrent != null)
            {
                // Without the full version, only the event at index 0 can be entered. Cost and
                // horse checks follow in the same order as in the full branch.
                if (!GameData.Instance.isFull)
                {
                    if (this.idxCorrent > 0)
                        this.msg = "This event require Full version.";
                    else if (!(this.eventoCorrent.custo <= GameData.Instance.userData.playerData.cash))
                        this.msg = "You need more money.";
                    else if (GameData.Instance.userData.playerData.GetNumHorses() < 1)
                        this.msg = "You need to buy a horse";
                    else
                    {
                        this.GetComponent<UnityEngine.AudioSource>().Play();
                        // Hands the chosen event and flow state 1 to GameData before the
                        // horse-selection scene loads.
                        GameData.Instance.eventoSel = this.eventoCorrent;
                        GameData.Instance.fluxoEstado = 1;
                        UnityEngine.Application.LoadLevel("Scene_SelectHorse");
                    }
                }
                else
                {
                    // The full version skips the index check and applies only the cash and horse
                    // checks.
                    if (!(this.eventoCorrent.custo <= GameData.Instance.userData.playerData.cash))
                        this.msg = "You need more money.";
                    else if (GameData.Instance.userData.playerData.GetNumHorses() < 1)
                        this.msg = "You need to buy a horse";
                    else
                    {
                        this.GetComponent<UnityEngine.AudioSource>().Play();
                        GameData.Instance.eventoSel = this.eventoCorrent;
                        GameData.Instance.fluxoEstado = 1;
                        UnityEngine.Application.LoadLevel("Scene_SelectHorse");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears GameData's event list if one exists, appends fifteen events to the local array and
    /// then publishes that array to GameData.
    /// </summary>
    public virtual void CreateEvents()
    {
        EventoData novoEv = null;
        if (GameData.Instance.eventos != null)
            GameData.Instance.eventos.clear();
        novoEv = new EventoData();
        novoEv.createEvento("evt01", "01 First Cup", "Pista01", "Scene_pista01", 0, 60, 1, 3);
        this.arEventos.push(novoEv);
        this.idxCorrent = 0;
        // The first event becomes current right away, so the screen has an event to show even
        // before SetEventData runs.
        this.eventoCorrent = novoEv;
        novoEv = new EventoData();
        novoEv.createEvento("evt02", "02 Spring Racing", "Pista02", "Scene_pista02", 24, 120, 2, 3);
        this.arEventos.push(novoEv);
        novoEv = new EventoData();
        novoEv.createEvento("evt03", "03 Winds Cup", "Pista02", "Scene_pista02", 52, 140, 2, 3);
        this.arEventos.push(novoEv);
        novoEv = new EventoData();
        novoEv.createEvento("evt04", "04 Spring GrandPrix", "Pista02", "Scene_pista02", 72, 180, 3, 3);
        this.arEventos.push(novoEv);
        novoEv = new EventoData();
        novoEv.createEvento("evt05", "05 Golden Cup", "Pista03", "Scene_pista03", 80, 200, 3, 3);
        this.arEventos.push(novoEv);
        novoEv = new EventoData();
        novoEv.createEvento("evt06", "06 World Sand Cup", "Pista02", "Scene_pista02", 48, 240, 1, 2);
        this.arEventos.push(novoEv);
        this.idxCorrent = 0;
        novoEv = new EventoData();
        novoEv.createEvento("evt07", "07 Turf Horse Racing", "Pista01", "Scene_pista01", 90, 300, 2, 2);
        this.arEventos.push(novoEv);
        novoEv = new EventoData();
        novoEv.createEvento("evt08", "08 GoldenWay Turf", "Pista03", "Scene_pista03", 140, 360, 2, 2);
        this.arEventos.push(novoEv);
        novoEv = new EventoData();
        novoEv.createEvento("evt09", "09 Santana Cup", "Pista04", "Scene_pista04", 160, 400, 3, 2);
        this.arEventos.push(novoEv);
        novoEv = new EventoData();
        novoEv.createEvento("evt10", "10 BerkBox Cup", "Pista04", "Scene_pista04", 250, 500, 1, 2);
        this.arEventos.push(novoEv);
        novoEv = new EventoData();
        novoEv.createEvento("evt11", "11 One Mile Racing", "Pista04", "Scene_pista04", 100, 500, 1, 1);
        this.arEventos.push(novoEv);
        this.idxCorrent = 0;
        novoEv = new EventoData();
        novoEv.createEvento("evt12", "12 Super Champ", "Pista05", "Scene_pista05", 180, 600, 2, 1);
        this.arEventos.push(novoEv);
        novoEv = new EventoData();
        novoEv.createEvento("evt13", "13 Santana Derby", "Pista04", "Scene_pista04", 320, 800, 2, 1);
        this.arEventos.push(novoEv);
        novoEv = new EventoData();
        novoEv.createEvento("evt14", "14 Paradise Racing", "Pista04", "Scene_pista04", 320, 800, 1, 1);
        this.arEventos.push(novoEv);
        novoEv = new EventoData();
        novoEv.createEvento("evt15", "15 National World Cup", "Pista05", "Scene_pista05", 600, 1200, 3, 1);
        this.arEventos.push(novoEv);
        // GameData receives the same array object, so both hold the same EventoData instances.
        GameData.Instance.eventos = this.arEventos;
    }

    /// <summary>
    /// An out-of-range index is only clamped; the event, its texture and its data reload only when
    /// the index is already in range.
    /// </summary>
    public virtual void SetEventData()
    {
        if (this.idxCorrent < 0)
            this.idxCorrent = 0;
        else if (this.idxCorrent > (this.arEventos.length - 1))
            this.idxCorrent = this.arEventos.length - 1;
        else
        {
            this.eventoCorrent = this.arEventos[this.idxCorrent] as EventoData;
            // Loads the background named by the event from "Textures/GUI/"; OnGUI skips drawing it
            // if the result is null.
            this.textureBG = ((UnityEngine.Texture2D) UnityEngine.Resources.Load(("Textures/GUI/" + this.eventoCorrent.textureBG), typeof(UnityEngine.Texture2D)));
            // Clearing the name first keeps a record from a previous load from showing unless
            // LoadEvent sets it again.
            this.eventoCorrent.nomeMelhorTempo = string.Empty;
            this.eventoCorrent.LoadEvent();
        }
    }

    /// <summary>
    /// Empty; nothing calls it here.
    /// </summary>
    public virtual void Main()
    {
    }
}
