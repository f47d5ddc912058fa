/*
 * Tags a button object with one of seven appliance functions.
 */
using UnityEngine;

public class ApplianceButton : MonoBehaviour
{
    public enum functions { Power, Input, Mute, ChannelUp, ChannelDown, VolumeUp, VolumeDown }
    public functions function;
}
