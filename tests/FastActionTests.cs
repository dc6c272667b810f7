/*
 * Checks that FastAction and its one-, two- and three-argument forms keep calling the other
 * listeners when the first one removes itself inside Call. Each list holds a self-removing
 * listener and then one that records its arguments, and the records must come in order.
 */
using System;
using System.Collections.Generic;
using TMPro;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The callback lists of src/TMPro: a listener that takes itself off during a call leaves the rest to run.
    /// </summary>
    public class FastActionTests
    {
        [Fact]
        public void AListenerRemovingItselfDuringACallLetsTheNextOnesRun()
        {
            var called = new List<string>();

            var zero = new FastAction();
            // The variable starts as null so the lambda can name itself. The closure reads z when
            // it runs, after the assignment, so Remove gets the same delegate that Add registered.
            Action z = null;
            z = () => zero.Remove(z);
            zero.Add(z);
            zero.Add(() => called.Add("0"));
            zero.Call();

            var one = new FastAction<int>();
            Action<int> o = null;
            o = a => one.Remove(o);
            one.Add(o);
            one.Add(a => called.Add("1:" + a));
            one.Call(1);

            var two = new FastAction<int, int>();
            Action<int, int> t = null;
            t = (a, b) => two.Remove(t);
            two.Add(t);
            two.Add((a, b) => called.Add("2:" + a + b));
            two.Call(1, 2);

            var three = new FastAction<int, int, int>();
            Action<int, int, int> h = null;
            h = (a, b, c) => three.Remove(h);
            three.Add(h);
            three.Add((a, b, c) => called.Add("3:" + a + b + c));
            three.Call(1, 2, 3);

            // String concatenation runs left to right, so "2:" + 1 + 2 gives "2:12", not "2:3".
            Assert.Equal(new[] { "0", "1:1", "2:12", "3:123" }, called);
        }
    }
}
