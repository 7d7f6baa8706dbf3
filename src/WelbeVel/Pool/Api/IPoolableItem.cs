using System;
using UnityEngine;

namespace WelbeVel.Pool.Api
{
  /// <summary>
  /// An item that a pool hands out and takes back.
  /// </summary>
  public interface IPoolableItem
  {
    event Action OnReady;

    GameObject GameObject { get; }
    Transform Transform { get; }
    bool IsAlive { get; }
    IPool Pool { get; }
    bool IsAutomatic { get; }
    bool IsEnabled { get; }

    void SetAutomaticState(bool state, IPool pool);
    void ResetState();
    void Enable();
    void Disable();
    void Ready();
  }
}
