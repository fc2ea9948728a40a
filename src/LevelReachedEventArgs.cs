/*
 * Event data carrying one public integer, Number, for an event's handlers to read.
 */
using System;

public class LevelReachedEventArgs : EventArgs
{
    public int Number;
}
