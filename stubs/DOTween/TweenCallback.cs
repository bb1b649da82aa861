// Stand-in for DOTween.
namespace DG.Tweening
{
    public delegate void TweenCallback();
}
