/*
 * Spawns pooled prefab objects one at a time at the world origin, giving each a random size and
 * color, while a roller transform spins and a 2D area effector pushes them. Start builds one pool
 * per prefab found under Resources "Prefabs" and starts the spawning coroutine, and the slider
 * drives both the spin speed and the effector force. ResetAll hides every pooled object and
 * restarts spawning. Update rotates the roller each frame and keeps the pointer object under the
 * mouse while the left button is held.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Roller : MonoBehaviour
{
    public Transform roller;
    public AreaEffector2D areaForce;
    public Slider sliderRotateSpeed;
    public Button btnReset;
    /// <summary>
    /// One pool per prefab, each holding maxNum inactive instances; a pool's index matches its
    /// index in the weight list.
    /// </summary>
    private List<List<GameObject>> allPools;
    private GameObject star;
    private GameObject playerPoint;
    private float rotateSpeed = -1f;
    private int minNum = 70;
    private int maxNum = 120;
    private WaitForSeconds wait = new WaitForSeconds(0.1f);
    /// <summary>
    /// Reused on every call to GetRandomWeightSection, so the list it returns is this same list,
    /// cleared first.
    /// </summary>
    private List<int> weightSection = new List<int>();

    void Start()
    {
        star = GameObject.Instantiate(Resources.Load<GameObject>("Star"));
        star.SetActive(false);
        playerPoint = GameObject.Instantiate(Resources.Load<GameObject>("Player"));
        playerPoint.SetActive(false);

        CreatePools();
        StartCoroutine(ShowOneByOne());

        sliderRotateSpeed.onValueChanged.AddListener((float p) =>
        {
            // Rotation per frame is -p/20 degrees, so p = 40 gives -2; until the slider moves, the
            // field default of -1 applies.
            rotateSpeed = p / -20f;
            areaForce.forceMagnitude = p;
        });
        btnReset.onClick.AddListener(ResetAll);
    }

    void CreatePools()
    {
        GameObject[] objs = Resources.LoadAll<GameObject>("Prefabs");
        allPools = new List<List<GameObject>>();
        for (int i = 0; i < objs.Length; i++)
        {
            List<GameObject> pool = new List<GameObject>();
            for (int j = 0; j < maxNum; j++)
            {
                GameObject go = GameObject.Instantiate(objs[i]);
                go.SetActive(false);
                pool.Add(go);
            }
            allPools.Add(pool);
        }
    }

    IEnumerator ShowOneByOne()
    {
        Color defaultColor = GetRandomColor();
        // In one run out of twenty, each object gets its own color instead of the shared one.
        bool isRandomColor = Random.Range(0, 20) == 0;
        List<int> weights = GetRandomWeightSection();
        // The int upper bound is exclusive, so the count is 70 to 119, always below maxNum, which
        // keeps randomPool[i] in range.
        int numAll = Random.Range(minNum, maxNum);
        for (int i = 0; i < numAll; i++)
        {
            List<GameObject> randomPool = allPools[0];
            // Weights are cumulative, so the first j with random < weights[j] wins: with [2, 3,
            // 6], 0–1 picks pool 0, 2 picks pool 1, and 3–5 picks pool 2. If every weight is 0,
            // nothing matches and pool 0 is kept.
            int random = Random.Range(0, weights[weights.Count - 1]);
            for (int j = 0; j < weights.Count; j++)
            {
                if (random < weights[j])
                {
                    randomPool = allPools[j];
                    break;
                }
            }
            // Index i is used whichever pool was picked, so each spawn takes a slot that no
            // earlier spawn in this run used.
            GameObject go = randomPool[i];
            // One object in ten is drawn larger.
            bool isBig = Random.Range(0, 10) == 0;
            if (isBig)
            {
                float num = Random.Range(1f, 1.5f);
                go.transform.localScale = Vector3.one * num * 0.13f;
            }
            else
            {
                float num = Random.Range(0.5f, 0.8f);
                go.transform.localScale = Vector3.one * num * 0.13f;
            }
            if (isRandomColor)
            {
                go.GetComponentInChildren<SpriteRenderer>().color = GetRandomColor();
            }
            else
            {
                go.GetComponentInChildren<SpriteRenderer>().color = defaultColor;
            }
            go.SetActive(true);
            go.transform.position = Vector3.zero;
            yield return wait;
        }
        // The star appears after one run in a hundred.
        bool isShowStar = Random.Range(0, 100) == 0;
        if (isShowStar)
        {
            star.SetActive(true);
            star.transform.position = Vector3.zero;
        }
    }

    List<int> GetRandomWeightSection()
    {
        weightSection.Clear();
        for (int i = 0; i < allPools.Count; i++)
        {
            // Each pool adds 0 to 3 to the running total, so weights never decrease, and a pool
            // that adds 0 can never be picked.
            int random = Random.Range(0, 4);
            if (i == 0)
            {
                weightSection.Add(random);
            }
            else
            {
                weightSection.Add(weightSection[i - 1] + random);
            }
        }
        return weightSection;
    }

    Color GetRandomColor()
    {
        float first = 0;
        float second = 0;
        float last = 0;
        float max = 1f;
        // One channel is set to max, one to min, and the third falls between them; the six cases
        // are the six ways to assign these to red, green and blue.
        float min = 0.5882353f;
        float mid = Random.Range(min, max);
        switch (Random.Range(0, 6))
        {
            case 0:
                first = max;
                second = min;
                last = mid;
                break;
            case 1:
                first = max;
                second = mid;
                last = min;
                break;
            case 2:
                first = min;
                second = max;
                last = mid;
                break;
            case 3:
                first = min;
                second = mid;
                last = max;
                break;
            case 4:
                first = mid;
                second = max;
                last = min;
                break;
            case 5:
                first = mid;
                second = min;
                last = max;
                break;
        }
        return new Color(first, second, last);
    }

    void ResetAll()
    {
        star.SetActive(false);
        // The running spawn is stopped before hiding, so that it cannot reactivate objects after
        // they are hidden.
        StopAllCoroutines();
        for (int i = 0; i < allPools.Count; i++)
        {
            for (int j = 0; j < maxNum; j++)
            {
                allPools[i][j].SetActive(false);
            }
        }
        StartCoroutine(ShowOneByOne());
    }

    void Update()
    {
        roller.Rotate(Vector3.back, rotateSpeed);

        if (Input.GetMouseButton(0))
        {
            playerPoint.SetActive(true);
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Z is reset so the pointer sits on the 2D plane rather than at the camera's depth.
            pos.z = 0;
            playerPoint.transform.position = pos;
        }
        else
        {
            playerPoint.SetActive(false);
        }
    }
}
