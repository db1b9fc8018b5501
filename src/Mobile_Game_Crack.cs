/*
 * Acts as a trigger zone. When a spray pickup clone enters it, it asks the level manager on the
 * border object for a new spray, because the spray destroys itself on that contact.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Mobile_Game_Crack : MonoBehaviour
{
    [SerializeField] private GameObject border;
    private Mobile_Game_Level_Manager scriptMobile_Game_Level_Manager;

    // Start is called before the first frame update
    void Start()
    {
        scriptMobile_Game_Level_Manager = border.GetComponent<Mobile_Game_Level_Manager>();
    }


    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name == "Pickup Spray(Clone)")
        {
            scriptMobile_Game_Level_Manager.SpawnPickupsSpray();
        }
    }

}
