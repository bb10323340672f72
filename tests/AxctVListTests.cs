/*
 * Checks that each call on a sink built over an AxctVList raises the matching wrapper event, with
 * the list as sender and the call's arguments in the event data. xUnit creates a new class
 * instance for each Fact, so every test gets a fresh list, sink and log, and handlers never carry
 * over between tests. The key tests also check that a handler's change to a key code flows back
 * through the ref argument.
 */
namespace AxVlistLib.Tests
{
    using System.Collections.Generic;
    using Xunit;

    // Each test plays the control's part by calling the sink that CreateSink makes for the wrapper.
    public class AxctVListTests
    {
        private readonly AxctVList list = new AxctVList();
        /// <summary>
        /// Set in the constructor because a field initializer cannot read the list field.
        /// </summary>
        private readonly AxctVListEventMulticaster sink;
        /// <summary>
        /// Records handler calls in order, so the asserts check both which events fired and their
        /// sequence.
        /// </summary>
        private readonly List<string> seen = new List<string>();

        public AxctVListTests()
        {
            sink = new AxctVListEventMulticaster(list);
        }

        [Fact]
        public void TitleClickAndGetDataReachTheWrapperWithTheirValues()
        {
            list.TitleClick += (s, e) => { Assert.Same(list, s); seen.Add("title " + e.nColumn); };
            list.GetData += (s, e) => { Assert.Same(list, s); seen.Add("data " + e.nIndex); };
            sink.TitleClick(3);
            sink.GetData(42);
            Assert.Equal(new[] { "title 3", "data 42" }, seen);
        }

        [Fact]
        public void ChangeClickAndDblClickReachTheWrapper()
        {
            list.Change += (s, e) => seen.Add("change");
            list.ClickEvent += (s, e) => seen.Add("click");
            list.DblClick += (s, e) => seen.Add("dblclick");
            sink.Change();
            sink.Click();
            sink.DblClick();
            Assert.Equal(new[] { "change", "click", "dblclick" }, seen);
        }

        [Fact]
        public void KeyHandlersRewriteWhatTheControlGetsBack()
        {
            // Only this handler logs, so the second assert checks that KeyDown ran once with shift
            // 1.
            list.KeyDownEvent += (s, e) => { seen.Add("down shift " + e.shift); e.keyCode = 40; };
            list.KeyUpEvent += (s, e) => e.keyCode = 0;
            list.KeyPressEvent += (s, e) => e.keyAscii = 65;
            short down = 38, up = 38, ascii = 97;
            sink.KeyDown(ref down, 1);
            sink.KeyUp(ref up, 1);
            sink.KeyPress(ref ascii);
            Assert.Equal(new short[] { 40, 0, 65 }, new[] { down, up, ascii });
            Assert.Equal(new[] { "down shift 1" }, seen);
        }

        [Fact]
        public void CallsWithNoHandlerDoNothingAndKeepTheKeyCode()
        {
            // One variable passes through all three key calls. With no handlers attached it must
            // still be 13, which shows that an unhandled event leaves the ref value as it was
            // passed.
            short key = 13;
            sink.TitleClick(1);
            sink.GetData(1);
            sink.Change();
            sink.KeyDown(ref key, 0);
            sink.KeyUp(ref key, 0);
            sink.KeyPress(ref key);
            sink.MouseDown(1, 0, 5, 5);
            sink.MouseUp(1, 0, 5, 5);
            sink.MouseMove(0, 0, 5, 5);
            sink.Click();
            sink.DblClick();
            Assert.Equal(13, key);
        }

        [Fact]
        public void MouseEventsReachTheWrapperWithButtonShiftAndPosition()
        {
            list.MouseDownEvent += (s, e) => { Assert.Same(list, s); seen.Add($"down {e.button} {e.shift} {e.x} {e.y}"); };
            list.MouseUpEvent += (s, e) => { Assert.Same(list, s); seen.Add($"up {e.button} {e.shift} {e.x} {e.y}"); };
            list.MouseMoveEvent += (s, e) => { Assert.Same(list, s); seen.Add($"move {e.button} {e.shift} {e.x} {e.y}"); };
            sink.MouseDown(1, 2, 30, 40);
            sink.MouseUp(2, 0, 31, 41);
            sink.MouseMove(0, 1, 32, 42);
            Assert.Equal(new[] { "down 1 2 30 40", "up 2 0 31 41", "move 0 1 32 42" }, seen);
        }
    }
}
