/*
 * Shows this object only when a character in Game.instance.characters has the given skill and is
 * alive. If several characters share the skill, the last one checked decides; with no match the
 * object is hidden.
 */
using UnityEngine;

public class HideIfCharacterDead : MonoBehaviour
{
    public int characterSkill;


    public void UpdateDeadCharacters()
    {
        bool hasSkill = false;
        foreach (Character c in Game.instance.characters)
        {
            if (c.skill == characterSkill)
            {
                if (c.isAlive == false)
                {
                    gameObject.SetActive(false);
                }
                else
                {

                    gameObject.SetActive(true);
                }


                hasSkill = true;
            }

        }
        if (hasSkill == false)
        {
            gameObject.SetActive(false);
        }
    }
}
