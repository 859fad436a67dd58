/*
 * Track kinds as one bit each; All is all four bits together.
 */
using System;
using System.Drawing;

namespace TimeAxisControl
{
    [Serializable]
    public enum Timelines :int
    {
        Video = 0b0001,
        Image = 0b0010,
        Audio = 0b0100,
        Text = 0b1000,
        All = 0b1111
    }
}
