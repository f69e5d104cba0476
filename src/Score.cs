/*
 * Adds the points of each killed enemy, reported through Health.EnemyDeathDelegate, to a running
 * total and shows it while enabled; kills worth 10 and 25 show "35".
 */
using TMPro;
using UnityEngine;

public class Score : MonoBehaviour
{
    public TextMeshProUGUI ScoreText;
    private float _points;

    private void OnEnable()
    {
        Health.EnemyDeathDelegate += OnEnemyDeath;
    }

    private void OnDisable()
    {
        Health.EnemyDeathDelegate -= OnEnemyDeath;
    }

    void OnEnemyDeath(int points)
    {
        _points += points;
        ScoreText.text = _points.ToString();
    }
}
