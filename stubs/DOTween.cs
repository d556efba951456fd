// Stand-in for DOTween: a rotation tween that the frame loop advances, and its completion callback.
using System;
using UnityEngine;

namespace DG.Tweening;

public static class ShortcutExtensions
{
    public static Tweener DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
    {
        var tween = target.gameObject.AddComponent<Tweener>();
        (tween._from, tween._to, tween._duration) = (target.localRotation, endValue, duration);
        return tween;
    }
}

public class Tweener : MonoBehaviour
{
    internal Quaternion _from, _to;
    internal float _duration;
    float _elapsed;
    Action _onComplete;

    public Tweener OnComplete(Action action)
    {
        _onComplete = action;
        return this;
    }

    void Update()
    {
        _elapsed += Time.deltaTime;
        // The rotation moves linearly with time here, while DOTween's default ease is OutQuad.
        transform.localRotation = Quaternion.Slerp(_from, _to, _elapsed / _duration);
        if (_elapsed < _duration) return;
        All.Remove(this);
        _onComplete?.Invoke();
    }
}
