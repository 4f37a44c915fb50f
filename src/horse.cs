/*
 * Drives the player's horse in a race scene. Start loads the selected horse from the shared
 * GameData event, scales its vitality, resistance and push ceiling by the horse's stats plus a
 * random spread, and runs a three-second countdown that moves the event state from 0 to 1. Update
 * turns push and stamina into speed, steers and moves the transform, picks animation and hoof
 * sounds, and detects crossing the finish area to call CompletaVolta. OnGUI raises push and
 * steering from buttons or raw touches, which Update then decays and clamps, and draws bars,
 * standings, hints and the race timer.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class horse : MonoBehaviour
{
    public GUISkin customSkin;
    public GUIStyle elementtransp;
    public Texture btnTexture1;
    public Texture btnTexture2;
    public Texture btnTexture3;
    public Texture btnTexture4;
    public Texture btnTextureCam;
    /// <summary>
    /// Turn rate in degrees per second, applied around world up in Update. It is clamped to [-50,
    /// 50] and pulled back toward 0 by 20 per second.
    /// </summary>
    public float vdt;
    /// <summary>
    /// Steering read from the accelerometer or the horizontal axis; only the accelerometer branch
    /// in Update copies it into vdt.
    /// </summary>
    public float vdtAcc;
    /// <summary>
    /// 1 means steer by accelerometer on non-desktop devices, which also hides the on-screen turn
    /// buttons; read from player data in Start.
    /// </summary>
    public int usaACC;
    /// <summary>
    /// Recomputed every race frame from push and stamina; it selects the animation and fills the
    /// speed bar.
    /// </summary>
    public float speed;
    public float staminaMin;
    public float staminaMax;
    /// <summary>
    /// Kept within [staminaMin, staminaMax] by Update; it drains when push is at or above
    /// resistencia and recovers below it.
    /// </summary>
    public float staminaCorrent;
    /// <summary>
    /// Between 0 and 1 in use: it weights stamina recovery, and 1 minus it weights stamina drain.
    /// </summary>
    public float vital;
    /// <summary>
    /// Push threshold: at or above it stamina drains, below it stamina recovers.
    /// </summary>
    public float resistencia;
    public float pushMax;
    /// <summary>
    /// Player effort; OnGUI and collisions change it, and Update clamps it to [0, pushMax].
    /// </summary>
    public float push;
    /// <summary>
    /// True only when Start found a player horse; without it Update just idles the animation.
    /// </summary>
    private bool iniciado;
    /// <summary>
    /// Makes the race timer start and the start sound play once, on the first frame after the
    /// countdown.
    /// </summary>
    private bool corridaIniciada;
    private HorseData cavalo;
    private Vector3 direction;
    public int colliderNextId;
    public int colliderLeft;
    /// <summary>
    /// Countdown digit that OnGUI draws while the event state is 0.
    /// </summary>
    public int contagem;
    public int colision2Inc;
    public int colisao2Contador;
    public GUIStyle estiloBarra1;
    public GUIStyle estiloBarra2;
    public GUIStyle estiloBarra3;
    public Texture2D textureContagem0;
    public Texture2D textureContagem1;
    public Texture2D textureContagem2;
    public Texture2D textureContagem3;
    public Texture2D textureTip1;
    public Texture2D textureTip2;
    public Texture2D textureTip3;
    public Texture2D textureTipK;
    /// <summary>
    /// Set to 1 the first time the run animation is reached; after that the "go" texture stops
    /// showing.
    /// </summary>
    public int mostrouGo;
    public Rect rectPushUp;
    public Rect rectPushDown;
    public Rect rectLeft;
    public Rect rectRight;
    public bool trechoFinal;
    public float timeInicio;
    public Transform chegadaGameObject;
    /// <summary>
    /// Armed when the horse is well before the finish line; a lap counts only when an armed horse
    /// then crosses it.
    /// </summary>
    public bool passouControle;
    private bool attSelecionado;
    /// <summary>
    /// True once the player's last lap is done; OnGUI then offers the attribute point and the
    /// results button.
    /// </summary>
    private bool fim;
    public GUIStyle estiloText;
    public GUISkin customSkin24;
    public GUISkin customSkin32;
    private Camera camBack;
    private Camera camMain;
    private Rect rectCamBack;
    private float timeCamBack;

    public horse()
    {
        staminaMin = 0.2f;
        staminaMax = 1f;
        staminaCorrent = 1f;
        vital = 0.8f;
        resistencia = 70f;
        pushMax = 100f;
    }

    public virtual void Awake()
    {
        useGUILayout = false;
        // Screen.width / 10 is integer division, so on a 1024-wide screen this is 102 * 8.5 = 867.
        // Heights also use the width, so the buttons stay square.
        rectPushUp = new Rect(Screen.width / 10 * 8.5f, Screen.height / 10 * 5.2f, Screen.width / 10 * 1.4f, Screen.width / 10 * 1.4f);
        rectPushDown = new Rect(Screen.width / 10 * 0.1f, Screen.height / 10 * 5.2f, Screen.width / 10 * 1.4f, Screen.width / 10 * 1.4f);
        rectLeft = new Rect(Screen.width / 10 * 0, Screen.height / 10 * 7, Screen.width / 10 * 2, Screen.width / 10 * 2);
        rectRight = new Rect(Screen.width / 10 * 8, Screen.height / 10 * 7, Screen.width / 10 * 2, Screen.width / 10 * 2);
        rectCamBack = new Rect(Screen.width / 10 * 6.2f, Screen.height / 10 * 4, Screen.width / 10 * 1.5f, Screen.width / 10 * 1.5f);
        trechoFinal = false;
        attSelecionado = false;
        fim = false;
        SetShader();
        Transform t = transform.FindChild("CameraBack");
        if (t != null)
            camBack = t.camera;
        camMain = GameObject.Find("Main Camera").transform.camera;
        if (camMain == null)
            Debug.Log("camera mais nulll");
    }

    public virtual IEnumerator Start()
    {
        usaACC = GameData.Instance.userData.playerData.usaAcceleromter;
        vital = GameData.Instance.vitalidadeBase;
        resistencia = GameData.Instance.resistenciaBase;
        pushMax = GameData.Instance.pushMaxBase;
        mostrouGo = 0;
        colision2Inc = -1;
        colisao2Contador = 1;
        passouControle = false;
        // Each animation state starts at normal speed with idle faded in.
        foreach (AnimationState state in animation)
        {
            state.speed = 1f;
            animation.CrossFade("idle");
        }
        // With no player horse the model is moved far up out of view, and iniciado stays false.
        if (GameData.Instance.eventoSel.cavaloPlayer == null)
        {
            Vector3 pos = transform.position;
            pos.y = 2000;
            transform.position = pos;
        }
        else
        {
            cavalo = GameData.Instance.eventoSel.cavaloPlayer;
            Texture2D t = (Texture2D)Resources.Load("Textures/Cavalos/" + cavalo.textura, typeof(Texture2D));
            // A horse with paiId 0 takes its texture straight onto the body material; others go
            // through GameUtil.SetTextureToHorse2.
            if (cavalo.paiId == 0)
                transform.FindChild("Cylinder_001").renderer.material.mainTexture = t;
            else
                GameUtil.SetTextureToHorse2(transform, cavalo);
            // A second material on the body carries the jockey uniform chosen in player data.
            if (transform.FindChild("Cylinder_001").renderer.materials.Length > 1)
            {
                t = (Texture2D)Resources.Load("Textures/Jokeys/jk0" + GameData.Instance.userData.playerData.uniforme, typeof(Texture2D));
                transform.FindChild("Cylinder_001").renderer.materials[1].mainTexture = t;
            }
            // Each base value is passed through GameUtil.GetValorFromPercent with 100 plus the
            // horse's stat and its earned bonus as the percentage.
            vital = GameUtil.GetValorFromPercent(vital, 100f + cavalo.vitalidade + cavalo.vitalidadePlus);
            resistencia = GameUtil.GetValorFromPercent(resistencia, 100f + cavalo.resistencia + cavalo.resistenciaPlus);
            pushMax = GameUtil.GetValorFromPercent(pushMax, 100f + cavalo.push + cavalo.pushPlus);
            // Each attribute then gets a random extra between -7 and +5 percent of itself, so the
            // same horse runs a little differently each race.
            float variacao = UnityEngine.Random.Range(-7f, 5f);
            vital = vital + GameUtil.GetValorFromPercent(vital, variacao);
            variacao = UnityEngine.Random.Range(-7f, 5f);
            resistencia = resistencia + GameUtil.GetValorFromPercent(resistencia, variacao);
            variacao = UnityEngine.Random.Range(-7f, 5f);
            pushMax = pushMax + GameUtil.GetValorFromPercent(pushMax, variacao);
            colliderNextId = 2;
            colliderLeft = 2;
            cavalo.currentLap = 1;
            cavalo.BestSeconds = 999;
            cavalo.currentSeconds = 0;
            cavalo.raceSeconds = 0;
            // Starting effort; with full stamina this gives a speed of 39.5 (see Update).
            push = 25f;
            iniciado = true;
        }
        // Only a fresh event (state 0) counts down. Each second lowers the digit and beeps, and
        // state 1 then releases Update and OnGUI from their countdown branches.
        if (GameData.Instance.eventoSel.estado == 0)
        {
            contagem = 3;
            yield return new WaitForSeconds(1f);
            transform.FindChild("ContSoundPIN").audio.Play();
            contagem = 2;
            yield return new WaitForSeconds(1f);
            transform.FindChild("ContSoundPIN").audio.Play();
            contagem = 1;
            yield return new WaitForSeconds(1f);
            transform.FindChild("ContSoundPIN").audio.Play();
            contagem = 0;
            GameData.Instance.eventoSel.estado = 1;
        }
        yield return null;
    }

    private void CheckCams()
    {
    }

    public virtual void Update()
    {
        if ((Time.frameCount % 30) == 0)
            GC.Collect();
        if (!iniciado)
        {
            foreach (AnimationState state in animation)
            {
                state.speed = 1f;
                animation.CrossFade("idle");
            }
        }
        else
        {
            // Speed thresholds choose the gait. Up to 3 is idle, up to 30 is trot, and above that
            // is run, played at speed / 30 * 0.7, so speed 60 plays at 1.4. Each gait also stops
            // or starts the matching hoof sound.
            foreach (AnimationState state in animation)
            {
                if (speed <= 3f)
                {
                    state.speed = 1f;
                    animation.CrossFade("idle");
                    if (transform.FindChild("GalopeGameObject").audio.isPlaying)
                        transform.FindChild("GalopeGameObject").audio.Stop();
                    if (transform.FindChild("TroteGameObject").audio.isPlaying)
                        transform.FindChild("TroteGameObject").audio.Stop();
                }
                else
                {
                    if (speed <= 30f)
                    {
                        state.speed = 1f;
                        animation.CrossFade("trot");
                        if (transform.FindChild("GalopeGameObject").audio.isPlaying)
                            transform.FindChild("GalopeGameObject").audio.Stop();
                        if (!transform.FindChild("TroteGameObject").audio.isPlaying)
                            transform.FindChild("TroteGameObject").audio.Play();
                    }
                    else
                    {
                        mostrouGo = 1;
                        state.speed = speed / 30f * 0.7f;
                        animation.CrossFade("run");
                        if (!transform.FindChild("GalopeGameObject").audio.isPlaying)
                            transform.FindChild("GalopeGameObject").audio.Play();
                        if (transform.FindChild("TroteGameObject").audio.isPlaying)
                            transform.FindChild("TroteGameObject").audio.Stop();
                    }
                }
            }
            // During the countdown the horse is animated but does not move.
            if (GameData.Instance.eventoSel.estado == 0)
                return;
            if (!corridaIniciada)
            {
                corridaIniciada = true;
                cavalo.startTimer = Time.time;
                timeInicio = cavalo.startTimer;
                transform.FindChild("ContSoundPAN").audio.Play();
            }
            // The accelerometer gives a turn rate of 60 degrees per second per unit of tilt on x.
            if (SystemInfo.deviceType != DeviceType.Desktop && usaACC == 1)
            {
                vdtAcc = 60f * Input.acceleration.x;
                vdt = vdtAcc;
            }
            if (SystemInfo.deviceType == DeviceType.Desktop)
                vdtAcc = Input.GetAxis("Horizontal") * 30f;
            // The constant 60% of push is weighted by staminaMax and 40% by current stamina. Push
            // 25 at full stamina gives 22.5 + 15 + 2 = 39.5; push 100 gives 152; push 0 gives 2,
            // which stays below the idle threshold of 3.
            speed = (push * 0.6f) * (staminaMax / 10f) * 15f + (push * 0.4f) * (staminaCorrent / 10f) * 15f + 2f;
            // The forward step is taken before the rotation, so this frame moves along last
            // frame's heading.
            direction = transform.forward * Time.deltaTime * speed;
            transform.RotateAround(transform.position, Vector3.up, vdt * Time.deltaTime);
            transform.Translate(direction, Space.World);
            // Turning decays toward 0 at 20 per second without crossing it. With vdt -5 and a 0.5
            // s frame it would reach +5, so it is set to 0, and the next block then sees 0 and
            // leaves it.
            if (!(vdt >= 0f))
            {
                vdt = vdt + 20f * Time.deltaTime;
                if (!(vdt <= 0f))
                    vdt = 0f;
            }
            if (!(vdt <= 0f))
            {
                vdt = vdt - 20f * Time.deltaTime;
                if (!(vdt >= 0f))
                    vdt = 0f;
            }
            float variacao = 0f;
            float fator = 0f;
            // At or above resistencia, stamina drains by (push - resistencia) * (1 - vital) *
            // 0.002 per second, and push sinks by 1 per second. With push 90, resistencia 70 and
            // vital 0.8, that is 0.008 per second.
            if (!(push < resistencia))
            {
                fator = 1f - vital;
                variacao = (push - resistencia) * fator * 0.002f;
                staminaCorrent = staminaCorrent - variacao * Time.deltaTime;
                push = push - 1f * Time.deltaTime;
            }
            // Below resistencia, stamina recovers by (resistencia - push) * vital * 0.002 per
            // second. With push 50, resistencia 70 and vital 0.8, that is 0.032 per second.
            if (!(push >= resistencia))
            {
                fator = vital;
                variacao = (resistencia - push) * fator * 0.002f;
                staminaCorrent = staminaCorrent + variacao * Time.deltaTime;
            }
            // These clamps run after the movement, so OnGUI and collision changes made since the
            // last frame are bounded here before the next speed calculation.
            if (!(vdt < 50f))
                vdt = 50f;
            if (!(vdt > -50f))
                vdt = -50f;
            if (!(push < pushMax))
                push = pushMax;
            if (!(push > 0f))
                push = 0f;
            if (!(staminaCorrent <= staminaMax))
                staminaCorrent = staminaMax;
            if (!(staminaCorrent >= staminaMin))
                staminaCorrent = staminaMin;
            // Once armed, reaching z at or past the finish with x beyond it completes a lap.
            // Passing the finish z while x is not beyond it disarms without counting. An exact z
            // match with x short of it keeps the horse armed.
            if (passouControle)
            {
                if (!(transform.position.z < chegadaGameObject.position.z))
                {
                    if (!(transform.position.x <= chegadaGameObject.position.x))
                    {
                        passouControle = false;
                        // fim is raised before CompletaVolta when the current lap already equals
                        // the event total.
                        if (cavalo.currentLap >= GameData.Instance.eventoSel.voltas)
                            fim = true;
                        CompletaVolta();
                        return;
                    }
                    if (!(transform.position.z <= chegadaGameObject.position.z))
                        passouControle = false;
                }
            }
            else
            {
                // The horse arms only when it is more than 100 units before the finish in z and
                // more than 300 units before it in x.
                if (!(transform.position.z >= chegadaGameObject.position.z - 100f))
                {
                    if (!(transform.position.x >= chegadaGameObject.position.x - 300f))
                        passouControle = true;
                }
            }
        }
    }

    public virtual void OnGUI()
    {
        // The skin is chosen by display class, with iPad 3 first, then retina, then the default.
        if (GameData.Instance.isIpad3)
            GUI.skin = customSkin32;
        else
        {
            if (GameData.Instance.isRetina)
                GUI.skin = customSkin24;
            else
                GUI.skin = customSkin;
        }
        // During the countdown the controls are drawn, but their results are ignored.
        if (GameData.Instance.eventoSel.estado == 0)
        {
            if (contagem == 3)
                GUI.DrawTexture(new Rect(Screen.width * 0.3f, Screen.height * 0.4f, Screen.width * 0.4f, Screen.height * 0.2f), textureContagem3);
            else
            {
                if (contagem == 2)
                    GUI.DrawTexture(new Rect(Screen.width * 0.3f, Screen.height * 0.4f, Screen.width * 0.4f, Screen.height * 0.2f), textureContagem2);
                else
                {
                    if (contagem == 1)
                        GUI.DrawTexture(new Rect(Screen.width * 0.3f, Screen.height * 0.4f, Screen.width * 0.4f, Screen.height * 0.2f), textureContagem1);
                }
            }
            GUI.RepeatButton(rectPushUp, btnTexture1, elementtransp);
            GUI.RepeatButton(rectPushDown, btnTexture2, elementtransp);
            if (usaACC == 0)
            {
                GUI.RepeatButton(rectLeft, btnTexture3, elementtransp);
                GUI.RepeatButton(rectRight, btnTexture4, elementtransp);
            }
        }
        else
        {
            // Without a player horse (see Start) there is no race to show after the countdown.
            if (!iniciado)
                return;
            // The go texture shows until speed passes 30 or the run animation has been reached
            // once.
            if (!(speed > 30f)
                &&
                !(mostrouGo != 0))
                GUI.DrawTexture(new Rect(Screen.width * 0.4f, Screen.height * 0.4f, Screen.width * 0.2f, Screen.height * 0.2f), textureContagem0);
            // Without multitouch, or on desktop, a RepeatButton reports true each frame it is
            // held, so push changes by 25 per second.
            if (!Input.multiTouchEnabled
                ||
                SystemInfo.deviceType == DeviceType.Desktop)
            {
                if (GUI.RepeatButton(rectPushUp, btnTexture1, elementtransp))
                    push += 25f * Time.deltaTime;
                if (GUI.RepeatButton(rectPushDown, btnTexture2, elementtransp))
                    push -= 25f * Time.deltaTime;
                if (GUI.RepeatButton(rectLeft, btnTexture3, elementtransp))
                    TurnLeft();
                if (GUI.RepeatButton(rectRight, btnTexture4, elementtransp))
                    TurnRight();
            }
            else
            {
                // With multitouch these buttons are drawn only for their look; input comes from
                // the touch loop below.
                GUI.RepeatButton(rectPushUp, btnTexture1, elementtransp);
                GUI.RepeatButton(rectPushDown, btnTexture2, elementtransp);
                if (usaACC == 0)
                {
                    GUI.RepeatButton(rectLeft, btnTexture3, elementtransp);
                    GUI.RepeatButton(rectRight, btnTexture4, elementtransp);
                }
                // With multitouch, each touch is tested separately so push and turn can be held
                // together. Only the y-flipped position is tested, because touches use a
                // bottom-left origin while GUI rects use top-left.
                foreach (Touch touch in Input.touches)
                {
                    // Without the flip, a touch near the bottom would be tested against rects near
                    // the top.
                    Vector2 v = new Vector2(touch.position.x, Screen.height - touch.position.y);
                    if (rectPushUp.Contains(v))
                        push += 25f * Time.deltaTime;
                    if (rectPushDown.Contains(v))
                        push -= 25f * Time.deltaTime;
                    if (usaACC == 0)
                    {
                        if (rectLeft.Contains(v))
                            TurnLeft();
                        if (rectRight.Contains(v))
                            TurnRight();
                    }
                }
            }
            // The panel is 37% of the width, with the label in the first 30-35% and the bar in the
            // remaining 70%.
            float larguraPainel = Screen.width / 10 * 3.7f;
            float alturaPainel = Screen.height / 10 * 0.6f;
            GUI.BeginGroup(new Rect(Screen.width / 10 * 6.2f, Screen.height / 10 * 0.1f, larguraPainel, alturaPainel));
            GUI.Box(new Rect(0f, 0f, larguraPainel / 10 * 10, alturaPainel), string.Empty);
            GUI.Label(new Rect(0f, 0f, larguraPainel / 10 * 3.5f, alturaPainel), "Stamina");
            float larguraBarra = larguraPainel / 10 * 7f;
            GUI.Box(new Rect(larguraPainel / 10 * 3f, 0f, larguraBarra, alturaPainel), string.Empty);
            // The bar fill is stamina as a fraction of staminaMax; at the 0.2 floor it shows one
            // fifth full.
            GUI.Box(new Rect(larguraPainel / 10 * 3f, 0f, staminaCorrent / staminaMax * larguraBarra, alturaPainel), string.Empty, estiloBarra1);
            GUI.EndGroup();
            GUI.BeginGroup(new Rect(Screen.width / 10 * 6.2f, Screen.height / 10 * 0.8f, larguraPainel, alturaPainel));
            GUI.Box(new Rect(0f, 0f, larguraPainel / 10 * 10, alturaPainel), string.Empty);
            GUI.Label(new Rect(0f, 0f, larguraPainel / 10 * 3.2f, alturaPainel), "Speed:");
            larguraBarra = larguraPainel / 10 * 7f;
            GUI.Box(new Rect(larguraPainel / 10 * 3f, 0f, larguraBarra, alturaPainel), string.Empty);
            // Speed is shown against 150, so the starting 39.5 fills about 26% of the bar.
            GUI.Box(new Rect(larguraPainel / 10 * 3f, 0f, speed / 150f * larguraBarra, alturaPainel), string.Empty, estiloBarra1);
            GUI.EndGroup();
            float linhaY;
            HorseData cavaloData;
            int colocacao;
            int i;
            // Once any horse has finished, the arrival order replaces the lap order. The player's
            // horse is matched by id and drawn green.
            if (GameData.Instance.eventoSel.ordemChegada.length > 0)
            {
                GUI.Box(new Rect(Screen.width / 10 * 0, Screen.height / 10 * 0.1f, Screen.width / 10 * 2.3f, Screen.height / 10 * 0.7f), "Final");
                GUI.BeginGroup(new Rect(Screen.width / 10 * 0, Screen.height / 10 * 0.1f, Screen.width / 10 * 2.3f, Screen.height / 10 * 6.3f));
                GUI.contentColor = Color.yellow;
                Color fundoLista = GUI.backgroundColor;
                fundoLista.a = 0.3f;
                GUI.backgroundColor = fundoLista;
                GUI.Box(new Rect(0f, 0f, Screen.width / 10 * 2.5f, Screen.height / 10 * 5.3f), string.Empty);
                for (i = 0; i < GameData.Instance.eventoSel.ordemChegada.length; i++)
                {
                    cavaloData = GameData.Instance.eventoSel.ordemChegada[i] as HorseData;
                    if (cavaloData.id == GameData.Instance.eventoSel.cavaloPlayer.id)
                        GUI.contentColor = Color.green;
                    else
                        GUI.contentColor = Color.white;
                    colocacao = i + 1;
                    // Rows are placed in tenths of screen height: row 0 at 0.7, row 1 at 1.3, and
                    // so on.
                    linhaY = i * 0.6f + 0.7f;
                    GUI.Label(new Rect(Screen.width / 10 * 0, Screen.height / 10 * linhaY, Screen.width / 10 * 4, Screen.height / 10 * 0.6f), string.Empty + colocacao + ": " + cavaloData.nome);
                }
                GUI.EndGroup();
                // In state 3, event type 0 shows the attribute popup and Menu if the player
                // finished, or Leave if not. Other event types show Results.
                if (GameData.Instance.eventoSel.estado == 3)
                {
                    Color fundoBotao = GUI.backgroundColor;
                    fundoBotao.a = 0.9f;
                    GUI.backgroundColor = fundoBotao;
                    if (GameData.Instance.eventoSel.tipo == 0)
                    {
                        if (fim)
                        {
                            DistribiuAtt();
                            if (GUI.Button(new Rect(Screen.width / 10 * 3.5f, Screen.height - 50, Screen.width / 10 * 3f, 40), "Menu"))
                                Application.LoadLevel("Scene_Results");
                        }
                        else
                        {
                            if (GUI.Button(new Rect(Screen.width / 10 * 2.4f, Screen.height / 10 * 0.1f, Screen.width / 10 * 1.5f, Screen.height / 10 * 0.8f), "Leave"))
                                Application.LoadLevel("Scene_Menu");
                        }
                    }
                    else
                    {
                        if (GUI.Button(new Rect(Screen.width / 10 * 3.5f, Screen.height / 10 * 7.5f, Screen.width / 10 * 3f, Screen.height / 10 * 1.5f), "Results"))
                            Application.LoadLevel("Scene_Results");
                    }
                }
            }
            else
            {
                GUI.Box(new Rect(Screen.width / 10 * 0, Screen.height / 10 * 0.1f, Screen.width / 10 * 2.4f, Screen.height / 10 * 0.7f), "Lap :" + GameData.Instance.eventoSel.voltaCorrente + "/" + GameData.Instance.eventoSel.voltas);
                GUI.BeginGroup(new Rect(Screen.width / 10 * 0, Screen.height / 10 * 0.1f, Screen.width / 10 * 2.4f, Screen.height / 10 * 6.2f));
                GUI.contentColor = Color.yellow;
                Color fundoLista = GUI.backgroundColor;
                fundoLista.a = 0.3f;
                GUI.backgroundColor = fundoLista;
                GUI.Box(new Rect(0f, 0f, Screen.width / 10 * 2.4f, Screen.height / 10 * 5.2f), string.Empty);
                for (i = 0; i < GameData.Instance.eventoSel.ordemVolta.length; i++)
                {
                    cavaloData = GameData.Instance.eventoSel.ordemVolta[i] as HorseData;
                    if (cavaloData.id == GameData.Instance.eventoSel.cavaloPlayer.id)
                        GUI.contentColor = Color.green;
                    else
                        GUI.contentColor = Color.white;
                    colocacao = i + 1;
                    linhaY = i * 0.6f + 0.7f;
                    GUI.Label(new Rect(Screen.width / 10 * 0, Screen.height / 10 * linhaY, Screen.width / 10 * 4, Screen.height / 10 * 0.6f), string.Empty + colocacao + ": " + cavaloData.nome);
                }
                GUI.EndGroup();
            }
            // Leaving before state 3 deducts the event cost from the player's cash and saves
            // before going to the menu.
            if (GameData.Instance.eventoSel.estado != 3)
            {
                Color fundoBotao = GUI.backgroundColor;
                fundoBotao.a = 0.9f;
                GUI.backgroundColor = fundoBotao;
                if (GUI.Button(new Rect(Screen.width / 10 * 2.4f, Screen.height / 10 * 0.1f, Screen.width / 10 * 1.5f, Screen.height / 10 * 0.8f), "Leave"))
                {
                    GameData.Instance.userData.playerData.cash = GameData.Instance.userData.playerData.cash - GameData.Instance.eventoSel.custo;
                    GameData.Instance.SaveData();
                    Application.LoadLevel("Scene_Menu");
                }
            }
            GUI.contentColor = Color.white;
            if (trechoFinal)
                GUI.Button(new Rect(Screen.width / 10 * 9, Screen.height / 10 * 2f, Screen.width / 10 * 1, Screen.width / 10 * 2), textureTipK, elementtransp);
            else
            {
                // The hint reflects push against resistencia. With resistencia 70, push up to 66.5
                // shows tip 3, up to 80.5 shows tip 2, and above that tip 1. The final stretch
                // overrides all of these.
                if (!(push > resistencia - resistencia * 0.05f))
                    GUI.Button(new Rect(Screen.width / 10 * 9, Screen.height / 10 * 2f, Screen.width / 10 * 1, Screen.width / 10 * 2), textureTip3, elementtransp);
                else
                {
                    if (!(push > resistencia + resistencia * 0.15f))
                        GUI.Button(new Rect(Screen.width / 10 * 9, Screen.height / 10 * 2f, Screen.width / 10 * 1, Screen.width / 10 * 2), textureTip2, elementtransp);
                    else
                        GUI.Button(new Rect(Screen.width / 10 * 9, Screen.height / 10 * 2f, Screen.width / 10 * 1, Screen.width / 10 * 2), textureTip1, elementtransp);
                }
            }
            // While laps remain, the timer runs from race start; afterwards it shows the summed
            // lap times kept in raceSeconds.
            if (cavalo.currentLap <= GameData.Instance.eventoSel.voltas)
            {
                float tempo = Time.time - timeInicio;
                GUI.BeginGroup(new Rect(Screen.width / 10 * 4.1f, Screen.height / 10 * 0.1f, Screen.width / 10 * 2.8f, Screen.height / 10 * 0.6f));
                GUI.contentColor = Color.black;
                GUI.Label(new Rect(0f, 0f, Screen.width / 10 * 2.8f, Screen.height / 10 * 0.6f), GameUtil.secondsToTime(tempo));
                GUI.EndGroup();
            }
            else
            {
                GUI.BeginGroup(new Rect(Screen.width / 10 * 4.1f, Screen.height / 10 * 0.1f, Screen.width / 10 * 2.8f, Screen.height / 10 * 0.6f));
                GUI.contentColor = Color.black;
                GUI.Label(new Rect(0f, 0f, Screen.width / 10 * 2.8f, Screen.height / 10 * 0.6f), GameUtil.secondsToTime(cavalo.raceSeconds));
                GUI.EndGroup();
            }
        }
    }

    public virtual void TurnLeft()
    {
        // Turning further in the same direction, or from straight, adds 30 per second. Reversing a
        // right turn adds 60 per second, so changes of direction are quicker.
        if (!(vdt > 0f))
            vdt = vdt - 30f * Time.deltaTime;
        else
            vdt = vdt - 60f * Time.deltaTime;
    }

    public virtual void TurnRight()
    {
        // Mirrors TurnLeft: 30 per second from straight or already right, 60 per second when
        // coming out of a left turn.
        if (!(vdt < 0f))
            vdt = vdt + 30f * Time.deltaTime;
        else
            vdt = vdt + 60f * Time.deltaTime;
    }

    public virtual void CompletaVolta()
    {
        // Once the event is in state 3, laps are no longer counted.
        if (GameData.Instance.eventoSel.estado == 3)
            return;
        // Lap time is taken from startTimer, which then restarts, and is added to raceSeconds.
        // With 3 laps, laps 1 to 3 are timed; the third raises currentLap to 4, so the horse is
        // reported to CavaloEnd and fim is set.
        if (cavalo.currentLap <= GameData.Instance.eventoSel.voltas)
        {
            cavalo.LastSeconds = Time.time - cavalo.startTimer;
            cavalo.startTimer = Time.time;
            cavalo.raceSeconds = cavalo.raceSeconds + cavalo.LastSeconds;
        }
        ++cavalo.currentLap;
        if (cavalo.currentLap > GameData.Instance.eventoSel.voltas)
        {
            GameData.Instance.eventoSel.CavaloEnd(cavalo);
            fim = true;
        }
        else
        {
            GameData.Instance.eventoSel.CavaloCompletaVolta(cavalo);
        }
    }

    public virtual void OnCollisionEnter(Collision colisao)
    {
        // Hitting one of these named track objects costs 50 push at once, never going below 0.
        if (colisao.gameObject.name == "NurbsCircle_001" || colisao.gameObject.name == "NurbsCircle_002" || colisao.gameObject.name == "NurbsCircle_005" || colisao.gameObject.name == "wall_traning")
        {
            push -= 50f;
            if (!(push >= 0f))
                push = 0f;
        }
    }

    public virtual void OnCollisionStay(Collision colisao)
    {
        // Staying against two of them drains 50 push per second; Update's clamp keeps push from
        // going below 0.
        if (colisao.gameObject.name == "NurbsCircle_001" || colisao.gameObject.name == "NurbsCircle_002")
            push -= 50f * Time.deltaTime;
    }

    public virtual void SetTrechoFinal()
    {
        // The final-stretch hint is only enabled on the last lap.
        if (cavalo.currentLap == GameData.Instance.eventoSel.voltas)
            trechoFinal = true;
    }

    private void DistribiuAtt()
    {
        // Called every OnGUI frame after a finish. The popup hides once the horse's attribute
        // total reaches its maximum, or once one point has been chosen this scene, since
        // attSelecionado is reset in Awake.
        int _maxWidth = (int)(Screen.width * 0.58f);
        int _maxHeight = (int)(Screen.height * 0.4f);
        int _maxAtt = GameUtil.GetMaxAtt(cavalo);
        int _maxAttIndividual = GameUtil.GetMaxAttIndividual(cavalo);
        int _attTotal = GameUtil.GetAttTotal(cavalo);
        if (_attTotal >= _maxAtt)
            return;
        if (attSelecionado)
            return;
        GUI.BeginGroup(new Rect((Screen.width - _maxWidth) / 2 + 10, (Screen.height - _maxHeight) / 2, _maxWidth, _maxHeight));
        GUI.contentColor = Color.white;
        GUI.Box(new Rect(0f, 0f, _maxWidth, _maxHeight), string.Empty);
        GUI.Label(new Rect(0f, 0f, _maxWidth, Screen.height * 0.07f), "+1 Point. Select the attribute");
        // Each option appears only while that bonus is under the per-attribute cap. A click adds
        // 1, saves, and the bonus feeds the percentage scaling in Start on later races.
        if (cavalo.pushPlus < _maxAttIndividual)
        {
            if (GUI.Button(new Rect(0f, Screen.height * 0.07f, Screen.width * 0.2f, Screen.height * 0.07f), "Push"))
            {
                ++cavalo.pushPlus;
                attSelecionado = true;
                GameData.Instance.SavePlayerPrefs();
            }
            GUI.Label(new Rect(Screen.width * 0.2f, Screen.height * 0.07f, Screen.width * 0.38f, Screen.height * 0.07f), "Improve max speed.");
        }
        if (cavalo.vitalidadePlus < _maxAttIndividual)
        {
            if (GUI.Button(new Rect(0f, Screen.height * 0.14f, Screen.width * 0.2f, Screen.height * 0.07f), "Vitality"))
            {
                ++cavalo.vitalidadePlus;
                attSelecionado = true;
                GameData.Instance.SavePlayerPrefs();
            }
            GUI.Label(new Rect(Screen.width * 0.2f, Screen.height * 0.14f, Screen.width * 0.38f, Screen.height * 0.07f), "Improve Stamina recovery.");
        }
        if (cavalo.resistenciaPlus < _maxAttIndividual)
        {
            if (GUI.Button(new Rect(0f, Screen.height * 0.21f, Screen.width * 0.2f, Screen.height * 0.07f), "Resistance"))
            {
                ++cavalo.resistenciaPlus;
                attSelecionado = true;
                GameData.Instance.SavePlayerPrefs();
            }
            GUI.Label(new Rect(Screen.width * 0.2f, Screen.height * 0.21f, Screen.width * 0.38f, Screen.height * 0.07f), "Improve stamina decay");
        }
        GUI.EndGroup();
    }

    public virtual void SetShader()
    {
        // With no usashader preference the value is 1, and the main material keeps its shader. A
        // material at index 1 is switched to Self-Illumin/Diffuse in either case.
        int useShader = 1;
        if (PlayerPrefs.HasKey("usashader"))
            useShader = PlayerPrefs.GetInt("usashader");
        if (useShader == 0)
            transform.FindChild("Cylinder_001").renderer.material.shader = Shader.Find("Self-Illumin/Diffuse");
        if (transform.FindChild("Cylinder_001").renderer.materials.Length > 1)
            transform.FindChild("Cylinder_001").renderer.materials[1].shader = Shader.Find("Self-Illumin/Diffuse");
    }

    public virtual void Main()
    {
    }
}
