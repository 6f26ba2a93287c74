/*
 * Shows its obstacle only when the difficulty manager reports a mutated level, checking again each
 * time it is enabled.
 */
using UnityEngine;

public class ObstacleLinker : MonoBehaviour {

    public GameObject _Obstacle;


    void OnEnable()
    {
        if(Game.instance._difficultyManager.isMutated)
        {
            _Obstacle.SetActive(true);
        }
        else
        {
            _Obstacle.SetActive(false);
        }
    }

    private void Update()
    {

    }

}
