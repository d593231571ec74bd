/*
 * Describes an effect that takes an Original bitmap, returns a Bitmap from DoEffect, and can be
 * reset and disposed.
 */
using System;
using System.Drawing;

namespace LayeredSkin.Animations
{
    public interface IEffects : IDisposable
    {
        string Name { get; }
        bool CanDesc { get; }
        bool IsAsc { set; }
        bool IsFinal { get; }
        void Reset();
        Bitmap Original { get; set; }
        Bitmap DoEffect();
        void Dispose();
    }
}
