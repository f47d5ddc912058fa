/*
 * Holds one forecast's temperatures, cloud, precipitation, wind and description as plain fields.
 */
using System;
using UnityEngine;

public class Forecast
{

    private DateTime date;
    public string day;
    public float tempHi;
    public float temp;
    public float tempLo;
    public int clouds;
    public float rain;
    public float snow;
    public float windSpeed;
    public int windDirection;
    public string description;
    public string iconValue;

}
