/*
 * A singleton that plays sound effects and the game BGM. Awake builds one AudioSource per
 * serialized clip, Start loads the saved on/off flags, and the static Se helpers play by enum
 * index only while effects are on. The toggles flip a flag, stop or start the BGM and save the new
 * state. SeCoin rotates through five coin clips.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// These values are indexes into the clip and source arrays, so the clips must be serialized in
/// this order.
/// </summary>
public enum SeDataIndex
{
    BUTTON,
    COIN,
    COIN1,
    COIN2,
    COIN3,
    COIN4,
    SPLASH,
    CANCEL,
    ROCKET,
    SLIDE,
    APPLAUSE,
}

/// <summary>SE再生を管理するクラス(スイッチ)</summary>
public class SoundManager : SingletonMonoBehaviour<SoundManager>
{
    /// <summary>
    /// The number of coin variants SeCoin cycles through, COIN to COIN4.
    /// </summary>
    private const int COIN_SOUND_LENGTH = 5;

    /// <summary>コインの数カウンター</summary>
    private static int coinCounter = 0;

    [SerializeField] private AudioClip[] _seClips;
    private AudioSource[] _seSource;

    public AudioSource GameBgm;

    private bool _enableBgm = true;

    private bool _enableSe = true;

    /// <summary>
    /// These static accessors go through Instance, so they need the singleton to exist.
    /// </summary>
    private static AudioSource[] SeSource => Instance._seSource;

    public static bool EnableBgm
    {
        private set => Instance._enableBgm = value;
        get => Instance._enableBgm;
    }

    public static bool EnableSe
    {
        private set => Instance._enableSe = value;
        get => Instance._enableSe;
    }

    private void Awake()
    {
        // The sources are built only when CheckInstance returns true.
        if (CheckInstance())
        {
            InitSe();
        }
    }

    private void Start()
    {
        this.SetSetting();
    }

    /// <summary>
    /// セット設定
    /// </summary>
    public void SetSetting()
    {
        _enableBgm = DataManager.LoadBgmEnabled();
        _enableSe = DataManager.LoadSeEnabled();
    }

    /// <summary>
    /// SEの初期化
    /// </summary>
    private void InitSe()
    {
        // A separate source per clip lets effects overlap, and lets one effect be stopped alone,
        // as SeRocketStop does.
        _seSource = new AudioSource[_seClips.Length];

        for (var i = 0; i < _seSource.Length; i++)
        {
            var seObject = new GameObject("SeSource_" + i);
            seObject.transform.parent = this.transform;
            _seSource[i] = seObject.AddComponent<AudioSource>();
            _seSource[i].loop = false;
            _seSource[i].playOnAwake = false;
            // SeSource is the same array as _seSource, reached through the static property.
            SeSource[i].volume = 0.7f;
            _seSource[i].clip = _seClips[i];
        }
    }


    /// <summary>
    /// サウンドをオンにする
    /// </summary>
    public void SoundOn()
    {
        // Both flags are cleared first, so the toggles then turn both on, start the BGM if it is
        // not playing and save both as enabled. SoundOff does the reverse and stops the BGM.
        _enableBgm = false;
        _enableSe = false;
        this.toggleBGM();
        this.toggleSE();
    }

    /// <summary>
    /// サウンドをオフにする
    /// </summary>
    public void SoundOff()
    {
        _enableBgm = true;
        _enableSe = true;
        this.toggleBGM();
        this.toggleSE();
    }

    /// <summary>
    /// bgmをOn/Offをトグルする
    /// </summary>
    public bool toggleBGM()
    {
        if (_enableBgm)
        {
            _enableBgm = false;
            GameBgm.Stop();
        }
        else
        {
            _enableBgm = true;
            onGameBgm();
        }

        // Saved on every toggle, so SetSetting reads the same value back on the next Start.
        DataManager.SetBgmEnabled(_enableBgm);
        return _enableBgm;
    }
    
    /// <summary>
    /// seをトグルする
    /// </summary>
    public bool toggleSE()
    {
        if (_enableSe)
        {
            _enableSe = false;
        }
        else
        {
            _enableSe = true;
        }

        DataManager.SetSeEnabled(_enableSe);
        return _enableSe;
    }

    public void onGameBgm()
    {
        // Does nothing while the BGM is off, and does not restart a track that is already playing.
        if (!_enableBgm)
        {
            return;
        }
        if (!GameBgm.isPlaying)
        {
            GameBgm.Play();
        }
    }

    public static void SeOut(SeDataIndex id)
    {
        if (!EnableSe)
        {
            return;
        }
        // A null reference here, such as a source array that was never built, is logged and the
        // sources are rebuilt. The sound for this call is not played again.
        try
        {
            SeSource[(int)id].Play();
        }
        catch (System.NullReferenceException e)
        {
            Debug.Log(e);
            SoundManager.Instance.InitSe();
        }
    }

    public static void SeStop(SeDataIndex id)
    {
        // Stopping is skipped while effects are disabled, just as playing is.
        if (!EnableSe)
        {
            return;
        }
        SeSource[(int)id].Stop();
    }

    /// <summary>
    /// 喜びの音
    /// </summary>
    public static void SeApplause()
    {
        SeOut(SeDataIndex.APPLAUSE);
    }

    /// <summary>
    /// 決定
    /// </summary>
    public static void SeDecide()
    {
        SeOut(SeDataIndex.BUTTON);
    }

    /// <summary>
    /// 取り消し
    /// </summary>
    public static void SeCancel()
    {
        SeOut(SeDataIndex.CANCEL);
    }

    /// <summary>
    /// スライド
    /// </summary>
    public static void SeSlide()
    {
        SeOut(SeDataIndex.SLIDE);
    }
    /// <summary>
    /// 着水
    /// </summary>
    public static void SeSplash()
    {
        SeOut(SeDataIndex.SPLASH);
    }

    public static void SeRocket()
    {
        // The BGM is lowered to 0.6 while the rocket plays, and SeRocketStop sets it back to 1.
        SoundManager.Instance.GameBgm.volume = 0.6f;
        SeOut(SeDataIndex.ROCKET);
    }

    public static void SeRocketStop()
    {
        SoundManager.Instance.GameBgm.volume = 1f;
        SeStop(SeDataIndex.ROCKET);
    }

    /// <summary>
    /// コイン
    /// </summary>
    public static void SeCoin()
    {
        // Counter values 0 to 3 pick COIN to COIN3, and 4 picks COIN4. It then wraps to 0 at 5, so
        // calls cycle COIN, COIN1, COIN2, COIN3, COIN4. The static counter advances even while
        // effects are disabled.
        switch (coinCounter) {
            case 0:
                SeOut(SeDataIndex.COIN);
                break;
            case 1:
                SeOut(SeDataIndex.COIN1);
                break;
            case 2:
                SeOut(SeDataIndex.COIN2);
                break;
            case 3:
                SeOut(SeDataIndex.COIN3);
                break;
            default:
                SeOut(SeDataIndex.COIN4);
                break;
        }
        
        coinCounter++;

        if (coinCounter == COIN_SOUND_LENGTH)
        {
            coinCounter = 0;
        }
    }
}
