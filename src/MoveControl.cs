/*
 * Moves a character along a chain of waypoint transforms once a player is chosen, and drives name
 * panels and animator parameters from UI buttons. ChosePlayerBtn sets the move flag. After that,
 * each Update aims targetWayPoint at the current waypoint and schedules walk, which steps toward
 * it and advances the index on arrival. Start must run before any button handler, because every
 * handler uses the cached Animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveControl : MonoBehaviour
{
    public Transform[] wayPointList;
    public int currentWayPoint = 0;
    Transform targetWayPoint;
    public float speed = 4f;
    bool _move = false;
    public Text _chosePlayerTxt;

    public CircleTrigger _circleTrigger;
    public GameObject[] _namePanel;
    Animator anim;
    public GameObject PlayGameBtn;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    public void Update()
    {
        if(_move == true)
        {
            if(currentWayPoint < wayPointList.Length)
            {
                // The target follows the current waypoint, so each one is walked to in turn.
                if(targetWayPoint != wayPointList[currentWayPoint])
                {
                    targetWayPoint = wayPointList[currentWayPoint];
                }
                // A new delayed call is queued on every frame while moving, so motion begins about
                // two seconds after the button press and then continues once per frame.
                Invoke("walk", 2f);
            }
        }
    }

    public void ChosePlayerBtn()
    {
        anim.SetTrigger("walk");
        print("sssssssssss");
        HideNamePlayer();
        _chosePlayerTxt.text = "HEY! FOLLOW ME";
        _move = true;
        PlayGameBtn.SetActive(true);
    }

    public void walk()
    {
            // move towards to target
        transform.forward = Vector3.RotateTowards(transform.forward, targetWayPoint.position - transform.position, speed * Time.deltaTime, 0.0f);
        transform.position = Vector3.MoveTowards(transform.position, targetWayPoint.position, speed * Time.deltaTime);
        // MoveTowards lands exactly on the target when it is within one step, so this equality
        // holds on arrival.
        if(transform.position == targetWayPoint.position)
        {
            currentWayPoint ++;

        }
    }

    public void ShowNamePlayerBtn(int numbername) 
    {
        Debug.Log("Name : " + numbername);
        
        switch(numbername)
        {
            case 0 :
                anim.SetBool("bye",true);
                // The loop covers only index 0, so only the first panel is switched on.
                for(int i = 0; i < 1; i++)
                {
                    if(i == 0)
                    {
                        _namePanel[0].SetActive(true);
                    }
                    else
                    {
                        _namePanel[i].SetActive(false);
                    }
                }
                break;
        }

            
    }
    public void HideNamePlayer()
    {
        anim.SetBool("bye", false);
        
        for(int i = 0; i < 1; i++)
        {
            _namePanel[i].SetActive(false);
        }
    }

}
