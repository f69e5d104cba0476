/*
 * On each enable, copies the gameplay score text into MyScoreText, so "120" becomes "120 points!".
 */
using TMPro;
using UnityEngine;

public class GameOverScreen : MonoBehaviour
{
    public TextMeshProUGUI MyScoreText;
    public TextMeshProUGUI GameplayScoreText;

    private void OnEnable()
    {
        MyScoreText.text = GameplayScoreText.text + " points!";
    }
}
