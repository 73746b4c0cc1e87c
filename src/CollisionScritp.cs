/*
 * Handles a thrown knife's contacts. Pickups tagged DiaMond add to the coin counters and the saved
 * balance. Touching a ball sticks the knife to it. Hitting a hurdle or another knife sets the
 * shared isCollide flag and schedules GameOver one second later. GameController checks that flag
 * before declaring success and clears it when it changes scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class CollisionScritp : MonoBehaviour
{
    public static bool isCollide = false;
    /// <summary>
    /// Static counters of this run's pickups; each pickup adds one to the saved "Coins".
    /// </summary>
    public static int coins, totalCoins;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "DiaMond")
        {
            FindObjectOfType<GameController>().song2.Play();
            FindObjectOfType<GameController>().song.Pause();
            Destroy(col.gameObject);
            coins++;
            totalCoins = coins;
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 1);
        }

        // Skipped once any knife has collided, because isCollide is static and shared by every
        // knife.
        if (col.gameObject.tag == "ball" && !isCollide)
        {
            FindObjectOfType<GameController>().song.Play();
            FindObjectOfType<GameController>().Flare.Play();
            transform.GetComponent<Rigidbody2D>().isKinematic = true;
            transform.GetComponent<Rigidbody2D>().freezeRotation = true;
            transform.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            // Now kinematic, frozen and parented, the knife moves and turns with the ball.
            transform.SetParent(col.transform);
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Hurdle")
        {
            isCollide = true;

            transform.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            FindObjectOfType<GameController>().song.Play();
            FindObjectOfType<GameController>().song2.Pause();
            // Invoke runs on scaled time, so this delay passes only while timeScale is nonzero.
            Invoke("GameOver",1f);

        }
        else if (col.gameObject.tag == "Knife")
        {
            isCollide = true;

            transform.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            Invoke("GameOver", 1f);

        }
    }

    public void GameOver()
    {
        if (Advertisement.isReady())
        {
            Advertisement.Show();
        }
        // Stopping time halts physics and Invoke timers until Home, Retry or Next sets timeScale
        // back to 1.
        Time.timeScale = 0;
        FindObjectOfType<GameController>().DiePanel.SetActive(true);

    }
}
