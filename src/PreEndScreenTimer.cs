/*
 * Shows a localized message chosen by how the final score compares with the stored high score,
 * then runs a fill bar that counts up to duration and ends the game when the bar is full.
 * StartTimer starts the count, UpTimer moves it ahead and StopTimer cancels it.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;

public class PreEndScreenTimer : MonoBehaviour
{
    public bool timerActivated;
    public GameControllerScript gameController;
    public float timer;
    public float duration;
    public GameObject barImage;
    private LanguageManager languageManager;
    public Text continueText;

    // Use this for initialization
    void Start()
    {
        languageManager = LanguageManager.Instance;

        int score = (int)gameController.playerControllerScript.playerScore;
        int highScore = PlayerPrefs.GetInt("HighScore");

        // The keys are MESSAGE11 to 16 for a new best, 6 to 10 above half the best and 1 to 5
        // otherwise, since the int Range leaves out its max. With a best of 101, a score of 51
        // passes 50.5.
        if (score > highScore)
        {
            //make a list of sentence for High Score
            int random = Random.Range(11, 17);
            continueText.text = languageManager.GetTextValue("MESSAGE" + random.ToString());
        }
        else if (score > highScore / 2f)
        {
            //make a list of sentence for Good score
            int random = Random.Range(6, 11);
            continueText.text = languageManager.GetTextValue("MESSAGE" + random.ToString());
        }
        else
        {
            //make a list of sentence for bad score
            int random = Random.Range(1, 6);
            continueText.text = languageManager.GetTextValue("MESSAGE" + random.ToString());
        }
    }

    public void UpTimer()
    {
        if(timer < duration)
        {
            // Each call moves the count 0.5 seconds closer to the end.
            timer += 0.5f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (timerActivated)
        {
            // The fill is set before the increment, so it shows last frame's progress, and Lerp
            // clamps it to the range 0 to 1.
            barImage.GetComponent<Image>().fillAmount = Mathf.Lerp(0, 1, timer / duration);
            timer += Time.deltaTime;
            if (timer >= duration)
            {
                StopTimer();
                gameController.EndGame();
            }
        }
    }

    public void StartTimer()
    {
        timer = 0;
        timerActivated = true;
        barImage.GetComponent<Image>().fillAmount = 0;
    }

    public void StopTimer()
    {
        timerActivated = false;
        timer = 0;
        barImage.GetComponent<Image>().fillAmount = 0;
    }
}
