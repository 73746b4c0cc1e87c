/*
 * Counts down the knives left in a level, spawns each thrown knife and decides the outcome. Instan
 * is the throw action. When the count reaches zero it waits a second and calls LevelSuccess, which
 * yields to CollisionScritp's game over if isCollide is set. Home, Retry and Next reset that
 * static flag and timeScale when they change scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameController : MonoBehaviour
{
    public GameObject knife;
    public Text text;
    public GameObject SuccessPanel;
    public GameObject DiePanel;
    public ParticleSystem Flare;
    public AudioSource song;
    public AudioSource song2;
    public int rem = 10;
    // Use this for initialization
    void Start()
    {

        // Replaces any values set in the inspector with the AudioSources on the objects named
        // EventSystem and BackGround.
        song = GameObject.Find("EventSystem").GetComponent<AudioSource>();
        song2 = GameObject.Find("BackGround").GetComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Instan()
    {
        // Example: starting from the default 10, the tenth call brings rem to 0 and starts the
        // success check.
        rem--;
        text.GetComponent<UnityEngine.UI.Text>().text = (rem).ToString();
        GameObject k = Instantiate(knife);
        k.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 25);
        if (rem == 0)
        {
            GameObject.Find("Canvas").transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
            rem = 0;
            text.GetComponent<UnityEngine.UI.Text>().text = rem.ToString();
            Invoke("LevelSuccess", 1f);

        }
    }

    public void LevelSuccess()
    {
        // A last knife that hit a hurdle or a knife ends the game instead.
        if (CollisionScritp.isCollide)
        {
            return;
        }
        int unLock = PlayerPrefs.GetInt("Unlock");
        // Raises "Unlock" to this scene's index plus one and never lowers it: finishing scene 3
        // with "Unlock" at 2 stores 4.
        if (unLock < Application.loadedLevel + 1)
        {
            PlayerPrefs.SetInt("Unlock", Application.loadedLevel + 1);
        }

        Time.timeScale = 0;
        SuccessPanel.SetActive(true);
    }
    public void Home()
    {
        CollisionScritp.isCollide = false;
        Application.LoadLevel(0);
        Time.timeScale = 1;
    }
    public void Retry()
    {
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
        CollisionScritp.isCollide = false;
    }
    public void Next()
    {
        CollisionScritp.isCollide = false;
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel + 1);
    }
    public void Paused()
    {
        if (Advertisement.isReady())
        {
            Advertisement.Show();
        }
        Time.timeScale = 0;
    }
    public void Resume()
    {
        Time.timeScale = 1;
    }
}
