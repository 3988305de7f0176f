// Stand-in for DG.Tweening: SDK.cs and ScrollRectEx.cs import the namespace and call nothing in it.
namespace DG.Tweening
{
    public static class DOTween { }
}
