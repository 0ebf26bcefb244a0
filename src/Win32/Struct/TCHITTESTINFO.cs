/*
 * A tab-control hit-test structure holding a point and flags; the constructor always sets Flags to
 * 6.
 */
using System;
using System.Drawing;

namespace Zalteno.Controls.Win32.Struct
{
    internal struct TCHITTESTINFO
    {
        public Point Point;    // mouse position
        public int Flags;    // type of test
        public TCHITTESTINFO(Point location) {
            Point = location;
            Flags = 6;
        }
    }
}
