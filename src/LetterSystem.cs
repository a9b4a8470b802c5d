using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Daily collect-the-letters word: picks a word, tracks collected letters and pays 500 coins once
/// on completion.
/// </summary>
public class LetterSystem : MonoBehaviour
{
    //Completion boolean
   public bool isWordCompleted ;


    //Avaiable words
   public string[] words;

    //Current word of letter system
   public string currentWord;

    //Current letter index
   public int letterIndex;

    //Spawn based for spawning letter randomly
   public int spawnFlag;

    //Spawn cap for spawning letter randomly
   public int spawnCap;

    //Word panel display
   public Text wordPanelText;
   public GameObject wordPanel;
   public Transform wordPanelMainPos;
   public Transform wordPanelLerpPos;

    public GameControllerScript gameController; 

    //Load saved letter index and write the word on panel
    public void CheckLetterIndex()
    {
        letterIndex = PlayerPrefs.GetInt("LetterIndex");
        WriteChars();
    }
    //Save data when game is destroyed
    public void OnDestroy()
    {
        // Saved so CheckLetterIndex can restore progress on the next launch.
        PlayerPrefs.SetInt("LetterIndex",letterIndex);
    }

    public void GenerateWord()
    {

        letterIndex = 0;
        // words must not be empty. Random.Range with ints excludes the upper bound, so the index
        // runs from 0 to Length-1.
        currentWord = words[Random.Range(0, words.Length)];
        isWordCompleted = false;

        // Stored in gamePref so SetCurrentWord can restore the same word on a same-day launch.
        gameController.gamePref.currentWord = currentWord;
        wordPanelText.text = currentWord;
    }
    //Return letter char from currentWord
    public char ReturnCharFromWord()
    {

        if (currentWord == null || currentWord == string.Empty)
        {
            GenerateWord();
        }
        // letterIndex must be below the word length; ShouldSpawnLetter stops spawns once the word
        // is complete.
        return currentWord[letterIndex];
    }
    //Switch to next letter when current letter is collected
    public void IncrementLetterIndex()
    {
        letterIndex++;
        
        // The isWordCompleted check pays the 500 coins only once per word.
        if (letterIndex == currentWord.Length && !isWordCompleted)
        {

            Debug.Log("completed");
            isWordCompleted = true;
            gameController.gamePref.coinCount += 500;
            gameController.gamePref.wordCompleted = true;
        }
    }
    //Settin word colored until last index and the rest of the word unchanged
    public void WriteChars()
    {
        string colored = currentWord.Substring(0, letterIndex);
        string uncolored = currentWord.Substring(letterIndex, currentWord.Length-letterIndex);

        colored = "<color=#ffff00ff>" + colored + "</color>";

        wordPanelText.text = colored + uncolored;

    }

    public void WriteCharToPanel()
    {
        // The just-collected letter is included: a 5-letter word with letterIndex 2 colors 3
        // letters and leaves 2.
        string colored = currentWord.Substring(0, letterIndex +1);
        Debug.Log(colored);
        string uncolored = currentWord.Substring(letterIndex+1, currentWord.Length - (letterIndex+1));
        Debug.Log(uncolored);

        colored = "<color=#ffff00ff>" + colored + "</color>";

        wordPanelText.text = colored + uncolored;
        iTween.MoveTo(wordPanel, wordPanelLerpPos.position, 2f);
        StartCoroutine(PanelDownDelay());

    }

    IEnumerator PanelDownDelay()
    {
        yield return new WaitForSeconds(3f);
        iTween.MoveTo(wordPanel, wordPanelMainPos.position, 2f);
    }
    //Return bool true false based on spawning chance
    public bool ShouldSpawnLetter()
    {

        spawnFlag += 1;
        // True on every spawnCap-th call, e.g. spawnCap 4 gives calls 4, 8, 12; never while the
        // word is complete.
        if (spawnFlag >= spawnCap && !isWordCompleted)
        {

            spawnFlag = 0;
            return true;
        }

        else
            return false;
    }

    public void SetCurrentWord(bool wordCompleted)
    {
        currentWord = gameController.gamePref.currentWord;
        // A completed word is shown fully colored, and isWordCompleted stops further spawns.
        if(wordCompleted)
        {
            isWordCompleted = true;
            Debug.Log(currentWord);
            currentWord = "<color=#ffff00ff>" + currentWord + "</color>";

            Debug.Log(currentWord);
            wordPanelText.text = currentWord;
        }
        else
        {
            CheckLetterIndex();
        }
    }

}
