/*
 * Ends a level from frame checks: once the enemy found at Start is destroyed, the confirm button
 * shows; otherwise, with no balls left, game-over shows. confirmSwitch loads the next sceneNames
 * entry.
 */
using UnityEngine;
using UnityEngine.SceneManagement; //Needed when accessing scenes

public class GameControl : MonoBehaviour
{
    public GameObject enemy;
    public GameObject confirmButton;
    public GameObject gameOverObj;
    public int sceneIndex = 1;
    public BallCount _bc;

    public string[] sceneNames;

    public bool confirm = false;
    void Start()
    {
        enemy = GameObject.FindGameObjectWithTag("Enemy");
        gameOverObj.SetActive(false);
    }

    private void Awake()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // A destroyed object compares equal to null in Unity, so this also skips the game-over
        // check.
        if (enemy == null)
        {
            confirmButton.SetActive(true);
            return;
        }
        if(_bc.ballsRemaining< 1)
        {
            gameOverObj.SetActive(true);
        }

    }

    public void confirmSwitch()
    {
        
        // Incrementing first means the default index 1 loads sceneNames[2] on the first switch.
        sceneIndex++;

        // switching to the gameplay level to level 1,2,3...
        Debug.Log("Switch to scene" + sceneNames[sceneIndex]);
        SceneManager.LoadScene(sceneNames[sceneIndex], LoadSceneMode.Single);

    }
}
