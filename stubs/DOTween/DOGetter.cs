// Stand-in for DOTween.
namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
}
