/*
 * Plain holder for one event: a text payload, a wait-for-click flag, and an optional item award.
 */
using UnityEngine;

public class EventData {
    public string data;
    public bool clickWaitFlag;
    public bool itemGet = false;
    public int getItemNumber = 0;
}
