/*
 * Writes either the current run's score or the stored best for the selected mode and difficulty
 * onto this object's UI Text each frame, depending on whether scoreName is "Score" or "Best". It
 * reads the ControllerBehaviour on the object named "Controller" and that class's static scores,
 * and appends the extra pair when useAdditionalScores is set.
 */
using UnityEngine;

public class TextScoreBehaviour : MonoBehaviour
{
    public string scoreName;
    public bool useAdditionalScores;
    public float[] additionalScore;

    // Use this for initialization
    void Start ()
    {
        additionalScore = new float[2];
    }

    // Update is called once per frame
    void Update ()
    {
        int modeIndex = 0;
        ControllerBehaviour controllerBehaviour = null;
        // Needs a scene object named "Controller"; "None" and unknown modes map to index 0.
        if (GameObject.Find("Controller").GetComponent<ControllerBehaviour>() != null) {
            controllerBehaviour = GameObject.Find("Controller").GetComponent<ControllerBehaviour>();

            if (controllerBehaviour.gameMode == "Endurance") {
                modeIndex = 0;
            } else if (controllerBehaviour.gameMode == "Mechanism") {
                modeIndex = 1;
            } else if (controllerBehaviour.gameMode == "Increment") {
                modeIndex = 2;
            } else if (controllerBehaviour.gameMode == "Nemesis") {
                modeIndex = 3;
            }
        }

        if (scoreName == "Score")
        {
            // Negative scores show as 0; with the extras added, the text reads like "score:
            // 12/3-4".
            gameObject.GetComponent<UnityEngine.UI.Text>().text = "score: " + Mathf.RoundToInt(Mathf.Max(0, ControllerBehaviour.score));
            if (useAdditionalScores) {
                gameObject.GetComponent<UnityEngine.UI.Text>().text += "/" + Mathf.RoundToInt(additionalScore[0]) + "-" + Mathf.RoundToInt(additionalScore[1]);
            }
        }
        else if (scoreName ==   "Best" && controllerBehaviour != null)
        {
            gameObject.GetComponent<UnityEngine.UI.Text>().text = "best: " + Mathf.RoundToInt(Mathf.Max(0, ControllerBehaviour.bestScore[modeIndex, controllerBehaviour.gameDifficulty]));
            if (useAdditionalScores) {
                gameObject.GetComponent<UnityEngine.UI.Text>().text += "/" + Mathf.RoundToInt(ControllerBehaviour.bestExtraScore[modeIndex, controllerBehaviour.gameDifficulty, 0]) + "-" + Mathf.RoundToInt(ControllerBehaviour.bestExtraScore[modeIndex, controllerBehaviour.gameDifficulty, 1]);
            }
        }
    }
}
