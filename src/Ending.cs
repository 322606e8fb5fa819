/*
 * Plays the ending. Start clones the scene's Rocket under Buildings, starts both tweens and the
 * rocket sound, and pushes the "Ending" scene. Update then runs two timed steps. At 5 seconds the
 * panel tween plays over 5 seconds. At 10 seconds the rocket sound stops, and GoToNewWorld clears
 * item levels and capital, advances the world number, saves and reopens the game.
 */
using UnityEngine;

public class Ending : MonoBehaviour
{

    /// <summary>
    /// Is 0 before the panel step, 1 after it and 2 after the world change. Each step checks its
    /// own value, so it fires once.
    /// </summary>
    private int sequence;

    private float timeElapsed;

    public EasyTween RocketTween;

    public EasyTween PanelTween;

    // Use this for initialization
    void Start()
    {
        this.sequence = 0;
        this.timeElapsed = 0f;

        var originalRocket = GameObject.Find("Rocket");
        var rocket = Instantiate(originalRocket);
        rocket.transform.SetParent(GameObject.Find("Buildings").transform);
        rocket.transform.localScale = new Vector3(1, 1, 1);
        // The clone starts 740 units below its new parent's origin.
        rocket.transform.localPosition = new Vector3(0f, -740f, 0f);
        rocket.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        RocketTween.OpenCloseObjectAnimation();
        SoundManager.SeRocket();

        AppManager.Instance.PopScene("Ending");
    }

    // Update is called once per frame
    void Update()
    {
        this.timeElapsed += Time.deltaTime;

        if (this.timeElapsed >= 5f && this.sequence == 0){
            this.sequence++;
            this.PanelTween.SetAnimatioDuration(5f);
            this.PanelTween.OpenCloseObjectAnimation();
        }

        if (this.timeElapsed >= 10f && this.sequence == 1){
            this.sequence++;
            SoundManager.SeRocketStop();
            this.GoToNewWorld();
        }
    }

    /// <summary>
    /// 次の世界へ移動
    /// </summary>
    private void GoToNewWorld(){
        DataManager.ClearItemsLevelAndCapitalWithoutPlanetPt();
        IncremeterManager.Instance.Init();
        DataManager.IncrementWorldNumber();
        // The save comes after the clear and the world increment, so both are written together.
        DataManager.SaveData();
        GameManager.isAfterEnding = true;
        AppManager.Instance.OpenGame();
    }
}
