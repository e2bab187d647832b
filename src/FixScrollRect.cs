/*
 * Forwards drag and scroll events from a child UI element to the ScrollRect of the crew, structure
 * or task panel, so dragging over the element still scrolls the panel's list.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FixScrollRect : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler, IScrollHandler {

    public ScrollRect MainScroll;
    public bool isCrew;
    public bool isStructure;
    public bool isTask;

    /// <summary>
    /// The lookup is retried in each handler while MainScroll is still null.
    /// </summary>
    void Start() {
        findMainScroll();
    }

    public void OnBeginDrag(PointerEventData eventData) {
        if (MainScroll == null)
            findMainScroll();
        MainScroll.OnBeginDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData) {
        if (MainScroll == null)
            findMainScroll();
        MainScroll.OnDrag(eventData);
    }

    public void OnEndDrag(PointerEventData eventData) {
        if (MainScroll == null)
            findMainScroll();
        MainScroll.OnEndDrag(eventData);
    }

    public void OnScroll(PointerEventData data) {
    	if (MainScroll == null)
    	    findMainScroll();
        MainScroll.OnScroll(data);
    }
    
    /// <summary>
    /// The ScrollRect sits at child 1, then child 0, of the named panel; the first true flag wins,
    /// in order crew, structure, task.
    /// </summary>
    public void findMainScroll() {
        if (isCrew)
            MainScroll = GameObject.Find("Crew panel").transform.GetChild(1).transform.GetChild(0).GetComponent<ScrollRect>();
        else if (isStructure)
            MainScroll = GameObject.Find("Structure panel").transform.GetChild(1).transform.GetChild(0).GetComponent<ScrollRect>();
        else if (isTask)
            MainScroll = GameObject.Find("Task panel").transform.GetChild(1).transform.GetChild(0).GetComponent<ScrollRect>();
    }
}
