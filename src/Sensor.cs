/*
 * Turns Unity's 2D trigger callbacks, and OnTouchDown, OnTouchStay and OnTouchUp calls, into
 * public events. Enter and stay both also raise SensorIn, so a listener that only cares whether a
 * collider is inside can subscribe once. Every event starts with an empty delegate, so raising one
 * needs no null check.
 */
using UnityEngine;

public class Sensor : MonoBehaviour 
{
    public event System.Action<Collider2D> SensorEnter = delegate{};
    public event System.Action<Collider2D> SensorStay = delegate{};
    public event System.Action<Collider2D> SensorIn = delegate{};
    public event System.Action<Collider2D> SensorExit = delegate{};
        
    public event System.Action<int> TouchDown = delegate{};
    public event System.Action<int> TouchStay = delegate{};
    public event System.Action<int> TouchUp = delegate{};

    void OnTriggerEnter2D(Collider2D other)
    {
        SensorEnter(other);
        OnTriggerIn(other);
    }

    void OnTriggerStay2D(Collider2D other)
    {    
        SensorStay(other);
        OnTriggerIn(other);
    }

    void OnTriggerIn(Collider2D other)
    {
        SensorIn(other);
    }

    void OnTriggerExit2D(Collider2D other)
    {
        SensorExit(other);
    }

    void OnTouchDown(int fingernum)
    {
        TouchDown(fingernum);
    }

    void OnTouchStay(int fingernum)
    {
        TouchStay(fingernum);
    }

    void OnTouchUp(int fingernum)
    {
        TouchUp(fingernum);
    }   
}
