// Stand-in for DOTween.
namespace DG.Tweening
{
    public delegate void DOSetter<in T>(T pNewValue);
}
