using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Gameplay : MonoBehaviour
{
   
    // Time bar
    [SerializeField] private Image Bar;
    [SerializeField] private Text timerText;

    [SerializeField] private Text scoreText;
    // Enemy Image
    [SerializeField] private GameObject enemyRockSprite;
    [SerializeField] private GameObject enemyPaperSprite;
    [SerializeField] private GameObject enemyScissorsSprite;

    // lose
    [SerializeField] private GameObject lose;
    [SerializeField] private GameObject win;

    // replay 
    [SerializeField] private GameObject RestartButton;

    /// <summary>
    /// Enemy move: 1 rock, 2 paper, 3 scissors.
    /// </summary>
    private int rng;

    private int score;

    private float maxTime = 10f;
    
    private float currTime;

    /// <summary>
    /// True while a round is resolving or the game is over; stops the timer and the timeout check
    /// in Update, and further moves.
    /// </summary>
    private bool boolEndRound;
    // Start is called before the first frame update
    void Start()
    {
        
        // Start time
        currTime = maxTime;

        // rng = 1..3
        rng = Random.Range(1, 4);
        UpdateTime();

        // update score
        UpdateScore();

        // Enemy moves
        UpdateEnemy();



        // lose image is false
        lose.gameObject.SetActive(false);

        // Restrat button is false
        RestartButton.gameObject.SetActive(false);
    }

    void ResetRPS(){

        // Clearing this restarts the countdown, even after FinalWin is called below, because
        // FinalWin sets it back to true.
        boolEndRound = false;

        // 30 points and results in win  
        if(score == 30){
            FinalWin();
        }

        // Reset time
        currTime = maxTime;

        // disable lose image
        lose.gameObject.SetActive(false);

        // rng = 1..3
        rng = Random.Range(1, 4);

        // Enemy moves
        UpdateEnemy();
    }

    // If player if rock on 1,2,3
    public void Rock(){
        // Only a beating move wins; a draw counts as a loss.
        if(rng == 1){
        	Debug.Log("rock on rock");
            Lose();
        }

        if(rng == 3){
        	Debug.Log("rock on scissors");
            Win();
        }

        if(rng == 2){
        	Debug.Log("rock on paper");
            Lose();
        }
    }

    // If player if paper on 1,2,3
     public void Paper(){
        if(rng == 2){
        	Debug.Log("paper on paper");
        	Lose();
        }

        if(rng == 3){
        	Debug.Log("paper on scissors");
            Lose();
        }

        if(rng == 1){
        	Debug.Log("paper on rock");
            Win();
        }
    }

     // If player if scissors on 1,2,3
    public void Scissors(){
        if(rng == 3){
        	Debug.Log("scissors on scissors");
            Lose();
        }

        if(rng == 1){
        	Debug.Log("scissors on rock");
            Lose();
        }

        if(rng == 2){
        	Debug.Log("scissors on paper");
            Win();
        }
    }

    // Win function
    void Win(){
        if(boolEndRound){
            return;
        }
        Debug.Log("You Won");
        StartCoroutine(winCoRou());
    }

    // End round (Add score)
    IEnumerator winCoRou(){

        // Set before the delay so Update does not time out or decrement the timer during the
        // one-second pause.
        boolEndRound = true;

        FindObjectOfType<AudioManager>().Play("WinSound");
        score = score + 1;
        UpdateScore();
        UpdateEnemy();
        yield return new WaitForSeconds(1f); 
        // Decrese maxtime after every round
        maxTime = maxTime - 0.3f;
        ResetRPS();

    }

    // At 30 score results in Win
    void FinalWin(){
        win.gameObject.SetActive(true);
        boolEndRound = true;
        RestartButton.gameObject.SetActive(true);
   
    }

   // Lose function
    void Lose(){
        if(boolEndRound){
            return;
        }
        StartCoroutine(loseCoRou());
    }

    // End round
    IEnumerator loseCoRou(){

        // Blocks Update from calling Lose again every frame once the timer hits zero.
        boolEndRound = true;
        lose.gameObject.SetActive(true);

        FindObjectOfType<AudioManager>().Play("LoseSound");
        yield return new WaitForSeconds(1f); 
        // Shown after the loss sound starts, giving a one-second pause before restart is offered.
        RestartButton.gameObject.SetActive(true);
        

    }

    // change RPS image every round
    void UpdateEnemy(){
        // Enemy on rock
        if(rng == 1){
            enemyRockSprite.gameObject.SetActive(true);
            enemyPaperSprite.gameObject.SetActive(false);
            enemyScissorsSprite.gameObject.SetActive(false);
        }

        // Enemy on paper
        if(rng == 2){
            enemyRockSprite.gameObject.SetActive(false);
            enemyPaperSprite.gameObject.SetActive(true);
            enemyScissorsSprite.gameObject.SetActive(false);
        }

        // Enemy on scissors
        if(rng == 3){
            enemyRockSprite.gameObject.SetActive(false);
            enemyPaperSprite.gameObject.SetActive(false);
            enemyScissorsSprite.gameObject.SetActive(true);
        }

       
    }

    // Updating time
    void UpdateTime() {
        timerText.text = currTime.ToString("F2");
    }
    


    void UpdateScore() {
        scoreText.text = "Score: " + score.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        // Check if time is not 0
        if(currTime > 0 && (boolEndRound == false)) {
            currTime -= Time.deltaTime;
            // Overwritten at once by UpdateTime with two decimals.
            timerText.text = currTime.ToString("f0");

            // Fill runs from 1 down to 0 relative to the current round length.
            Bar.fillAmount = currTime / maxTime;

            // load Update time
            UpdateTime();

        }

        // if time finishes results in lose
        if(currTime <= 0 && (boolEndRound == false)) {
            Debug.Log("currTime <= 0");
            // time is finish results in lose
            Lose();
        }
    }
}
