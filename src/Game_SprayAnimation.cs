using UnityEngine;

public class Game_SprayAnimation : MonoBehaviour
{
    private Animator anim;
    [SerializeField] private bool animFinished;

    // Start is called before the first frame update
    void Start()
    {
        // Reset in Start, so the object is removed only if animFinished becomes true later.
        animFinished = false; //bool to cotrol the duration of the animation
        anim = GetComponent<Animator>();
        anim.Play("Spray"); 
    }

    // Update is called once per frame
    void Update()
    {
        // Destroyed on the first frame the flag is true.
        if(animFinished)
        {
            Destroy(gameObject);
        }
    }
}
