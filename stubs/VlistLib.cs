// Stand-in for VlistLib, the ctVList control's own type library (COM interop), which can't be had here.
namespace VlistLib
{
    public interface _DVListEvents
    {
        void TitleClick(short nColumn);
        void GetData(int nIndex);
        void Change();
        void KeyUp(ref short keyCode, short shift);
        void KeyPress(ref short keyAscii);
        void KeyDown(ref short keyCode, short shift);
        void MouseUp(short button, short shift, int x, int y);
        void MouseDown(short button, short shift, int x, int y);
        void MouseMove(short button, short shift, int x, int y);
        void DblClick();
        void Click();
    }
}
