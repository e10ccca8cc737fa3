// Stand-in for DOTween's namespace: myScript's using needs it; nothing in it is called.
namespace DG.Tweening
{
}
