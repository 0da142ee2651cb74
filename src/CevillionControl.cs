/*
 * Controls one student who boards the bus. Once BsController's NextStudents_Cor sets timeToSit,
 * the student plays its walk animation and its NavMeshAgent is steered toward the scene object
 * named InsideTarget. Touching an "InTarget" trigger hides the student. It also raises the
 * one-frame flags on GameController and on the bus, which closes the door and frees the bus.
 */
using UnityEngine;
using System.Collections;


[RequireComponent(typeof(CapsuleCollider), typeof(UnityEngine.AI.NavMeshAgent))]
public class CevillionControl : MonoBehaviour
{

    public static CevillionControl instance { get; set; }

    public Animator anim;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

   UnityEngine.AI.NavMeshAgent  agent;

	public bool timeToSit;
    public int counter;

   
        private GameController _gamePlayController;
        private Purchase _purchase;
        private BsController _bus;

    
        void Start()
        {
            // These references are looked up once, so the GameController and bus must already
            // exist when this student starts.
            _gamePlayController = FindObjectOfType(typeof(GameController)) as GameController;
            _purchase = FindObjectOfType(typeof(Purchase)) as Purchase;
            _bus = FindObjectOfType(typeof(BsController)) as BsController;

            anim = gameObject.GetComponent<Animator>();

        }

        void Update()
        {
            // The destination is re-set every frame while timeToSit holds. It needs an active
            // object named InsideTarget, because GameObject.Find skips inactive objects.
            if (timeToSit)
            {
                anim.Play("Walk");
                gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
                gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(GameObject.Find("InsideTarget").transform.position);
            }
        }

        void OnTriggerEnter(Collider col)
        {

            // Reaching the seat target hides the student and raises GameController's one-frame
            // flag and the bus's, which closes the door and frees the bus.
            if (col.gameObject.tag == "InTarget")
            {

                gameObject.SetActive(false);
                _gamePlayController.ChrecterSit = true;
                _bus.CivilianSit = true;


            }
        }

        IEnumerator Wait()
        {
            yield return new WaitForSeconds(1);
            gameObject.SetActive(false);
        }
    
   
}
