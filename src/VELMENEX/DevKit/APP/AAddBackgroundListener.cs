/*
 * Declares one abstract method through which subclasses register an Action callback.
 */
using System;

namespace VELMENEX.DevKit.APP
{
    public abstract class AAddBackgroundListener : KBI<AAddBackgroundListener>
    {
        public abstract void AddBackgroundListener(Action a);
    }
}
