/*
 * Checks that Singleton<Counter>.Instance returns one object until DestoryInstance runs its
 * OnDestroy, after which a new one is made.
 */
using Xunit;

public class Counter : Singleton<Counter>
{
    public static int Destroyed;

    protected override void OnDestroy()
    {
        Destroyed++;
    }
}

public class SingletonTests
{
    [Fact]
    public void InstanceIsMadeOnceUntilDestroyed()
    {
        Counter first = Counter.Instance;
        Assert.Same(first, Counter.Instance);

        Counter.DestoryInstance();
        Assert.Equal(1, Counter.Destroyed);
        Assert.NotSame(first, Counter.Instance);
    }
}
