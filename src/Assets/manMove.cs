/*
 * Runs one grid level. At start it spawns car and item objects from the mapMade array. Then, each
 * frame, arrow keys step the player one cell, push cars, collect items and change thirty, which
 * also drops by one every second. A step sets m_state, and new input waits until the player
 * reaches endPosition. GaugeBar and SoupDisplay read thirty, the item counts and itemMax from this
 * component.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class manMove : MonoBehaviour
{
    public AudioClip AudioClip;
    public AudioSource Audio;

    public AudioClip subaClip;
    public AudioSource subaAudio;

    public AudioClip iceClip;
    public AudioSource iceAudio;

    public AudioClip carClip;
    public AudioSource carAudio;

    public AudioClip dieClip;
    public AudioSource dieAudio;


    public GameObject Gamemanger;
    public GameObject[] car;
    public GameObject ice;
    public GameObject watermelon;


    /// <summary>
    /// Codes as used below: 1 and 5 block moves, 2 is a car, 3 a watermelon, 4 an ice item. Cells
    /// are indexed [x, y], and a higher y is lower on screen.
    /// </summary>
    public int[,] arr;
    public int GridX;
    public int GridY;
    /// <summary>
    /// Cell the pushed car left; its obj entry drives the car's slide and is cleared when the step
    /// ends.
    /// </summary>
    public int LastCarX;
    public int LastCarY;
    protected Animator animator;
    private float diretion;
    private float time; // 시간
    private bool walk = true;
    private bool facingRight;
    private Vector3 endPosition;
    private Vector3 carEndPosition;
    /// <summary>
    /// True while a step animates; arrow input is ignored until the player reaches endPosition.
    /// </summary>
    private bool m_state;
    public GameObject[,] obj;
    public GameObject[,] itemObj;
    public int[,] itemPosi;
    private bool carEnabled;
    private bool punch;
    public int iceCount;
    public int waterMelonCount;
    public int itemMax;
    /// <summary>
    /// Starts at 100. GaugeBar shows thirty / 100, and reaching 0 or below kills the player.
    /// </summary>
    public int thirty=100;
    GameObject nextStage;
    GameObject reStage;
    private bool die;



    public float speed = 2f;

    /// <summary>
    /// Never ends on its own; it keeps lowering thirty once per second for the life of this
    /// component.
    /// </summary>
    IEnumerator timeThirty()
    {
        while (true)
        {
            thirty--;
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Checks the player's current cell, so callers must update GridX/GridY first. Setting the cell
    /// to 0 prevents a second pickup.
    /// </summary>
    void soundNam()
    {
        if (arr[GridX, GridY] == 3)
        {
            waterMelonCount++;
            arr[GridX, GridY] = 0;
            Destroy(itemObj[GridX, GridY]);
            subakNam(); // 수박먹음
        }
        else if (arr[GridX, GridY] == 4)
        {
            iceCount++;
            arr[GridX, GridY] = 0;
            Destroy(itemObj[GridX, GridY]);
            iceNam(); // 아이스크림 먹음
        }
    }

    void iceNam()
    {
        iceAudio.clip = iceClip;
        iceAudio.Play();
        thirty += 3;
    }

    void carNam()
    {
        carAudio.clip = carClip;
        carAudio.Play(); // 자동차 음
        thirty -= 3;
    }

    void dieNam()
    {
        dieAudio.clip = dieClip;
        dieAudio.Play();
    }

    void Flip()
    {
        facingRight = !facingRight;
        Vector3 temp = transform.localScale;
        temp.x *= -1f;
        transform.localScale = temp;
    }

    void subakNam() // 수박먹음
    {
        subaAudio.clip = subaClip;
        subaAudio.Play();
        thirty += 2;
    }

    /// <summary>
    /// Every step costs 1. With subakNam's +2 or iceNam's +3, a step onto an item nets +1 or +2,
    /// and a push (carNam's -3) nets -4.
    /// </summary>
    void biyong()
    {
        Audio.clip = AudioClip;
        Audio.Play();
        thirty--;// 발걸음 음
    }

    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find only finds active objects, so both panels are looked up before being
        // hidden and kept in fields for later SetActive(true).
        nextStage = GameObject.Find("nextStage");
        reStage = GameObject.Find("reStage");
        nextStage.SetActive(false);
        reStage.SetActive(false);
        StartCoroutine(timeThirty());
        Screen.SetResolution(1350, 1000, true);

        // Arrays are reference types, so this shares mapMade's array; pushes and pickups change it
        // there too.
        arr = Gamemanger.transform.GetComponent<mapMade>().arr;
        obj = new GameObject[11, 11];
        itemObj = new GameObject[11, 11];
        itemPosi = new int[11, 11];

        for (int i = 0; i < 11; i++)
        {

            for (int j = 0; j < 11; j++)
            {

                // Cell (i, j) maps to world (-6.63 + 1.018 i, 4.5 - 1.02 j), so (2, 3) lands at
                // (-4.594, 1.44). Random.Range with ints excludes the maximum, picking car prefab
                // 0 or 1.
                if (arr[i, j] == 2)//자동차인 경우
                {
                    obj[i, j] = Instantiate(car[UnityEngine.Random.Range(0, 2)]);
                    obj[i, j].transform.position = new Vector3(-6.63f + 1.018f * i, 4.5f - 1.02f * j, 1f);
                }
            }
        }
        for (int i = 0; i < 11; i++)
        {

            for (int j = 0; j < 11; j++)
            {
                if (arr[i, j] == 3)//과일 일 경우
                {
                    itemObj[i, j] = Instantiate(watermelon);
                    itemObj[i, j].transform.position = new Vector3(-6.63f + 1.018f * i, 4.5f - 1.02f * j, 1f);
                    // itemMax counts every placed item and is the denominator for the win ratio
                    // here and in SoupDisplay.
                    itemMax++;
                }
                else if (arr[i, j] == 4)//과자인 경우
                {
                    itemObj[i, j] = Instantiate(ice);
                    itemObj[i, j].transform.position = new Vector3(-6.63f + 1.018f * i, 4.5f - 1.02f * j, 1f);
                    itemMax++;
                }
            }
        }

        animator = GetComponent<Animator>();
        transform.position = new Vector3(-6.63f, 4f, 1f);
        carEndPosition.z = 1f;
        endPosition = this.transform.position;// 타겟포지션을 내 위치로해서 멈춰있게 해준다.


    }

    // Update is called once per frame

    void Update()
    {
        // The else-if chain handles one arrow per frame, and none while m_state is set or after
        // death. The edge test comes before indexing, so GridY - 1 stays in range.
        if (Input.GetKey(KeyCode.UpArrow) && GridY != 0 && arr[GridX, GridY - 1] != 1 && arr[GridX, GridY - 1] != 5 && m_state == false && die == false)
        {
            if (arr[GridX, GridY - 1] != 2)
            {
                // Up lowers GridY but raises world y, matching the cell-to-world formula.
                endPosition.y = this.transform.position.y + 1.02f;
                m_state = true;
                GridY--;
                time = 0f;
                walk = true;
                soundNam();
                biyong();
            }
            else if (arr[GridX, GridY - 1] == 2 && GridY > 1 && arr[GridX, GridY - 2] != 1 && arr[GridX, GridY - 2] != 5 && arr[GridX, GridY - 2] != 2)
            {
                // A push needs the cell beyond the car to exist and hold no 1, 5 or 2. The car
                // code moves there, overwriting any item code, and that item object is destroyed
                // after 0.2 s. The car reference is copied to the new cell, while
                // LastCarX/LastCarY keep the old cell for the slide.
                carEnabled = true;
                endPosition.y = this.transform.position.y + 1.02f;
                m_state = true;
                time = 0f;
                walk = true;
                arr[GridX, GridY - 2] = 2;
                arr[GridX, GridY - 1] = 0;
                Destroy(itemObj[GridX, GridY - 2], 0.2f);
                LastCarX = GridX;
                LastCarY = GridY - 1;
                carEndPosition = new Vector3(-6.63f + 1.018f * GridX, 4.5f - 1.02f * (GridY - 2), 1f);
                obj[GridX, GridY - 2] = obj[GridX, GridY - 1];
                GridY--;
                punch = true;
                biyong();
                carNam();
                // The entered cell was just set to 0, so nothing is collected on a push.
                soundNam();
            }
        }
        else if (Input.GetKey(KeyCode.DownArrow) && GridY != 10 && arr[GridX, GridY + 1] != 1 && arr[GridX, GridY + 1] != 5 && m_state == false && die == false)
        {
            if (arr[GridX, GridY + 1] != 2)
            {
                endPosition.y = this.transform.position.y - 1.02f;
                m_state = true;
                GridY++;
                time = 0f;
                walk = true; // 화살표 기준으로 옮기게하기
                biyong();
                soundNam();
            }
            else if (arr[GridX, GridY + 1] == 2 && GridY < 9 && arr[GridX, GridY + 2] != 1 && arr[GridX, GridY + 2] != 5 && arr[GridX, GridY + 2] != 2)
            {
                carEnabled = true;
                endPosition.y = this.transform.position.y - 1.02f;
                m_state = true;
                time = 0f;
                walk = true;
                arr[GridX, GridY + 2] = 2;
                arr[GridX, GridY + 1] = 0;
                Destroy(itemObj[GridX, GridY + 2], 0.2f);
                LastCarX = GridX;
                LastCarY = GridY + 1;
                carEndPosition = new Vector3(-6.63f + 1.018f * GridX, 4.5f - 1.02f * (GridY + 2), 1f);
                obj[GridX, GridY + 2] = obj[GridX, GridY + 1];
                GridY++;
                punch = true;
                biyong();
                soundNam();
                carNam();
            }

        }
        else if (Input.GetKey(KeyCode.RightArrow) && GridX != 10 && arr[GridX + 1, GridY] != 1 && arr[GridX + 1, GridY] != 5 && m_state == false && die == false)
        {
            if (arr[GridX + 1, GridY] != 2)
            {
                endPosition.x = this.transform.position.x + 1.018f;
                m_state = true;
                GridX++;
                diretion = 1f;
                time = 0f;
                walk = true;
                biyong();
                soundNam();
            }
            else if (arr[GridX + 1, GridY] == 2 && GridX < 9 && arr[GridX + 2, GridY] != 1 && arr[GridX + 2, GridY] != 5 && arr[GridX + 2, GridY] != 2)
            {
                carEnabled = true;
                endPosition.x = this.transform.position.x + 1.018f;
                m_state = true;
                time = 0f;
                walk = true;
                arr[GridX + 2, GridY] = 2;
                arr[GridX + 1, GridY] = 0;
                Destroy(itemObj[GridX + 2, GridY], 0.2f);
                LastCarX = GridX + 1;
                LastCarY = GridY;
                carEndPosition = new Vector3(-6.63f + 1.018f * (GridX + 2), 4.5f - 1.02f * GridY, 1f);
                obj[GridX + 2, GridY] = obj[GridX + 1, GridY];
                GridX++;
                punch = true;
                biyong();

                carNam();
                soundNam();
            }
            // facingRight mirrors the sign of localScale.x; Flip runs only when the facing must
            // change.
            if (facingRight == false)
            {
                Flip();
            }
        }
        else if (Input.GetKey(KeyCode.LeftArrow) && GridX != 0 && arr[GridX - 1, GridY] != 1 && arr[GridX - 1, GridY] != 5 && m_state == false && die == false)
        {
            if (arr[GridX - 1, GridY] != 2)
            {
                endPosition.x = this.transform.position.x - 1.018f;
                m_state = true;
                GridX--;
                diretion = 1f;
                time = 0f;
                walk = true;
                biyong();
                soundNam();
            }
            else if (arr[GridX - 1, GridY] == 2 && GridX > 1 && arr[GridX - 2, GridY] != 1 && arr[GridX - 2, GridY] != 5 && arr[GridX - 2, GridY] != 2)
            {
                carEnabled = true;
                endPosition.x = this.transform.position.x - 1.018f;
                m_state = true;
                time = 0f;
                walk = true;
                arr[GridX - 2, GridY] = 2;
                arr[GridX - 1, GridY] = 0;
                Destroy(itemObj[GridX - 2, GridY], 0.2f);
                LastCarX = GridX - 1;
                LastCarY = GridY;
                carEndPosition = new Vector3(-6.63f + 1.018f * (GridX - 2), 4.5f - 1.02f * GridY, 1f);
                obj[GridX - 2, GridY] = obj[GridX - 1, GridY];
                GridX--;
                punch = true;
                biyong();
                carNam();
                soundNam();
            }
            if (facingRight == true)
            {
                Flip();
            }
        }
        // The player and the pushed car cover the same distance at the same speed, so they finish
        // together.
        if (m_state)//움직이는 함수
        {
            //점차 이동하게 되면 부드러워 진다.
            transform.position = Vector3.MoveTowards(transform.position, endPosition, speed * Time.deltaTime);//MoveTowards은 부드럽게 움직여지는 함수
            if (carEnabled)
            {
                obj[LastCarX, LastCarY].transform.position = Vector3.MoveTowards(obj[LastCarX, LastCarY].transform.position, carEndPosition, speed * Time.deltaTime);
            }
        }
        // Vector3 == compares within a small tolerance. This also runs on idle frames, repeatedly
        // resetting the flags. Nulling the old car cell is harmless because its reference was
        // already copied to the new cell.
        if (transform.position == endPosition)
        {
            punch = false;
            m_state = false;
            walk = false;
            carEnabled = false;
            obj[LastCarX, LastCarY] = null;

        }
        animator.SetFloat("diretion", diretion);
        animator.SetBool("walk", walk);
        animator.SetBool("punch", punch);
        // Needs strictly more than 90%: with itemMax 10 all 10 are needed, since 9/10 is not above
        // 0.9; with 20, 19 suffice.
        if (((float)iceCount + waterMelonCount) / itemMax > 0.9)
        {
            nextStage.SetActive(true);
        }
        // The die flag makes this fire once and also blocks further arrow input.
        if (thirty <= 0 && die == false)
        {
            animator.SetBool("dieTrue", true);
            die = true;
            dieNam();
            reStage.SetActive(true);
        }
        // R and T are read while held, whereas Space is read on release.
        if (Input.GetKey(KeyCode.R))
        {
            SceneManager.LoadScene("main");
        }
        if (Input.GetKey(KeyCode.T))
        {
            // stageSave survives scene loads, so resetting it to 1 carries into the title scene.
            GameObject.Find("stageSave").GetComponent<stageSave>().stage = 1;
            SceneManager.LoadScene("title");
        }
        // When both apply, the win branch takes priority over the death restart; only a win raises
        // stage.
        if (((float)iceCount + waterMelonCount) / itemMax > 0.9 && Input.GetKeyUp(KeyCode.Space))
        {
            GameObject.Find("stageSave").GetComponent<stageSave>().stage++;
            SceneManager.LoadScene("main");
        }
        else if (die == true && Input.GetKeyUp(KeyCode.Space))
        {
            SceneManager.LoadScene("main");
        }
    }
}
