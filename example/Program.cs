/*
 * Attaches handlers for five ctVList events to an AxctVList. It then raises those events through
 * an AxctVListEventMulticaster built over the same list, and each handler prints what it received.
 */
namespace AxVlistLib.Example
{
    using System;

    internal static class Program
    {
        private static void Main()
        {
            string[] rows = { "apple", "pear", "plum" };
            AxctVList list = new AxctVList();
            // The handler indexes rows directly with e.nIndex, so GetData may only be raised with
            // 0 to 2; the loop below keeps to that range.
            list.GetData += (s, e) => Console.WriteLine("GetData " + e.nIndex + ": " + rows[e.nIndex]);
            list.TitleClick += (s, e) => Console.WriteLine("TitleClick " + e.nColumn);
            // The handler rewrites the key in place, and the ref argument carries it back to the
            // caller, so 97 returns as 65 and the later line prints A.
            list.KeyPressEvent += (s, e) => e.keyAscii = (short)char.ToUpper((char)e.keyAscii);
            list.ClickEvent += (s, e) => Console.WriteLine("Click");
            list.MouseMoveEvent += (s, e) => Console.WriteLine("MouseMove " + e.x + "," + e.y);

            // Plays the control's part, as Mono hosts no ActiveX control.
            AxctVListEventMulticaster control = new AxctVListEventMulticaster(list);
            for (int i = 0; i < rows.Length; i++)
            {
                control.GetData(i);
            }
            control.TitleClick(1);
            short key = 97;
            control.KeyPress(ref key);
            Console.WriteLine("KeyPress a, the control gets " + (char)key);
            control.Click();
            control.MouseMove(0, 0, 120, 45);
        }
    }
}
