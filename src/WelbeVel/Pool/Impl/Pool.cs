using System.Collections.Generic;
using UnityEngine;
using WelbeVel.Pool.Api;

namespace WelbeVel.Pool.Impl
{
  /// <summary>
  /// Hands out copies of a prefab, reusing the items pushed back.
  /// </summary>
  public class Pool : IPool
  {
    private readonly PoolableItem _prefab;
    private readonly Stack<IPoolableItem> _items = new Stack<IPoolableItem>();

    public Pool(PoolableItem prefab)
    {
      _prefab = prefab;
    }

    /// <summary>
    /// The item comes out automatic, with this pool, and enabled.
    /// </summary>
    public IPoolableItem Pop()
    {
      IPoolableItem item = _items.Count > 0 ? _items.Pop() : ((GameObject)Object.Instantiate(_prefab.gameObject, Vector3.zero, Quaternion.identity)).GetComponent<PoolableItem>();
      item.SetAutomaticState(true, this);
      item.Enable();
      return item;
    }

    public void Push(IPoolableItem item)
    {
      item.Disable();
      _items.Push(item);
    }
  }
}
