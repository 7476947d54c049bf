/*
 * Loads the scene named level_test on any frame where score equals 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameSwitch : MonoBehaviour
    {
        int score = 0;
        // Update is called once per frame
        void Update () 
        {
            if (score == 2)
            {
                SceneManager.LoadScene("level_test");
            }
            
        }
    }
