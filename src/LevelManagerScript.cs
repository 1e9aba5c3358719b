/*
 * Keeps the range's scene references and the running combo and score, reachable through Instance
 * after Awake; ChangeComboAndScore adds both deltas, so negative values lower them.
 */
using UnityEngine;

public class LevelManagerScript : MonoBehaviour {

    public static LevelManagerScript Instance;

    public GameObject particles;
    public GameObject aim;
    public Transform aimPos;
    public GameObject gun;
    public GunScript gunScript;

    [HideInInspector]
    public bool hasRewardVideo;
    public GameObject afterRewardVideo;

    [HideInInspector]
    public int combo;
    [HideInInspector]
    public int score;

    void Awake()
    {
        Instance = this;
    }

    public void ChangeComboAndScore(int _combo, int _score)
    {
        combo += _combo;
        score += _score;
    }
}
