// Stands in for DOTween, a tweening plug-in: LevelManager imports its namespace and calls nothing
// from it.
namespace DG.Tweening { }
