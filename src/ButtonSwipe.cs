using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ButtonSwipe : MonoBehaviour {

    float timeOfTravel = 0.2f; //time after object reach a target place 
    float currentTime; // actual floting time 
    float noramlizedValue;
    RectTransform rectTransform;
    Vector3 startPosition;
    Vector3 endPosition;
    public int currentPage;
    int totalPage = 4;


    public GameObject nextButton;
    public GameObject prevButton;

    public Button next;
    public Button prev;

    // Start is called before the first frame update
    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        endPosition = new Vector3(rectTransform.anchoredPosition.x, 0, 0);
        prevButton.SetActive(false);
        next.onClick.AddListener(Next);
        prev.onClick.AddListener(Prev);
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public void Next()
    {
        if(currentPage < totalPage-1)
        {
            // The slide starts where the content stands and ends a page past the last target, so
            // pressing during a slide still ends on a page.
            startPosition = new Vector3(rectTransform.anchoredPosition.x, 0,0);
            // Each page is 800 units wide, so there are four pages, 0 to 3, and the last one sits
            // at minus 2400.
            endPosition =  new Vector3(endPosition.x - 800 , 0, 0);
            StartCoroutine(LerpObject());

            currentPage++;
        }
        
        prevButton.SetActive(true);
        if(currentPage == totalPage - 1)
        {
            nextButton.SetActive(false);
        }

    }
    
    public void Prev()
    {
        if(currentPage > 0)
        {
            startPosition = new Vector3(rectTransform.anchoredPosition.x, 0,0);
            endPosition =  new Vector3(endPosition.x + 800 , 0, 0);
            StartCoroutine(LerpObject());

            currentPage--;
        }
        nextButton.SetActive(true);

        if(currentPage == 0)
        {
            prevButton.SetActive(false);
        }
    }

    IEnumerator LerpObject()
    {
        // Both slides share this timer, so a new slide restarts the timer of one still running.
        currentTime =0; //probaly dont need to do that
        while(currentTime <= timeOfTravel)
        {
            currentTime += Time.deltaTime;
            noramlizedValue  = currentTime / timeOfTravel;

            // SmoothStep eases in and out across 0.2 seconds. The last frame can overshoot 1, and
            // Lerp clamps it.
            rectTransform.anchoredPosition = Vector3.Lerp(startPosition, endPosition , Mathf.SmoothStep(0 , 1, noramlizedValue));
            // This adds another empty listener every frame of the slide, and they are never
            // removed.
            next.onClick.AddListener(empty);
            prev.onClick.AddListener(empty);

            yield return null; 
        }
    }

    void empty()
    {

    }

}
