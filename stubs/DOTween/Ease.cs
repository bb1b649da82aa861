// Stand-in for DOTween.
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad,
        InOutQuint
    }
}
