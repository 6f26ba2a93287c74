using UnityEngine;

public class InactiveIfDead : MonoBehaviour
{
  private  Character character;

	// Use this for initialization
	void OnEnable ()
    {
      // The listener is added once, and removed when the object is destroyed.
      Game.instance.onPlayerKilled.RemoveListener (CheckIfKilled);
      Game.instance.onPlayerKilled.AddListener (CheckIfKilled);
    }

    void OnDestroy ()
    {
      Game.instance.onPlayerKilled.RemoveListener (CheckIfKilled);
    }

  private  void SetPlayer(Character character)
    {
       this.character = character;
        Check();
    }

  private  void Check()
    {
       // Called on SetPlayer and whenever this object's own character is killed.
       if (!character.isAlive) {
            gameObject.SetActive(false);
		}

    }

    void CheckIfKilled(Character character)
    {
        if(character == this.character)
        {
            Check();
        }
    }

}
