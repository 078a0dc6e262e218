/*
 * Animates a shop preview train that glides from a TrainLine's start point toward its target and
 * slows as it gets close. Init places the train, builds a chain of random wagons, and hides the
 * train unless it is the item ShopManager is currently showing. OnDisable sends the train back to
 * the start, so each re-enable replays the approach.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrainInShop : MonoBehaviour {

    public Transform endtrain;
    public List<Carriedge> carriedge;

    private bool isMove;
    public GameObject[] targets;
    public Transform target;

    public float speed;
    public GameObject[] startPoints;
    public Transform startPoint;

    public int countCarriedge;

    private int index;
    void Start()
    {
        isMove = true;
        // The start distance is measured once, using the points Init assigned if Init ran before
        // Start.
        startdistance = Vector3.Distance(startPoint.position, target.position);
    }

    void Update()
    {
        Move();
    }

    public void Init(int i, int count, TrainLine tr)
    {
        index = i;
        startPoint = tr.startPoint.transform;
        target = tr.target.transform;

        transform.position = startPoint.position;
        transform.localRotation = startPoint.localRotation;

        countCarriedge = count;
        for (int j = 0; j < countCarriedge; j++)
        {
            AddCarriedge();
        }
        if (ShopManager.currentItemIndex != i)
        {
            gameObject.SetActive(false);
        }
    }

    public void AddCarriedge()
    {        
        // Each wagon is a random prefab (the upper bound is exclusive) attached at endtrain.
        // endtrain then moves to the new wagon's endTraind, so the next wagon joins behind it.
        GameObject wagon = Instantiate(carriedge[Random.Range(0, carriedge.Count)].gameObject, endtrain.position , endtrain.rotation, transform);
        wagon.transform.position = endtrain.position;
        wagon.transform.rotation = endtrain.rotation;
       endtrain = wagon.GetComponent<Carriedge>().endTraind;
    }

    void OnEnable()
    {
        isMove = true;
    }

    void OnDisable()
    {
 
        if (transform != null && startPoint != null)
            transform.position = startPoint.position;

        isMove = false;
    }


    public void Init()
    {
        StartCoroutine(Off());
    }
    IEnumerator Off()
    {
        // After 5 seconds the train hides itself if the shop has moved on to another item.
        yield return new WaitForSeconds(5);
        StopCoroutine("Off");

        if (ShopManager.currentItemIndex != index)
        {
            gameObject.SetActive(false);
        }

    }

    float startdistance;
    void Move()
    {
        if (isMove)
        {
            var distance = Vector3.Distance(transform.position, target.position);
            var move = distance / startdistance;

            // The speed factor is 0.2 plus the remaining fraction of the distance. For example,
            // speed 10 gives 12 units/s at the start, 7 halfway, and close to 2 at the target.
            transform.position = Vector3.MoveTowards(transform.position, target.position, Time.deltaTime * speed * (0.2f + move));
        }
    }


}
