/*
 * Pop hands out a pooled item; Push gives one back for reuse.
 */
namespace WelbeVel.Pool.Api
{
  public interface IPool
  {
    IPoolableItem Pop();
    void Push(IPoolableItem item);
  }
}
