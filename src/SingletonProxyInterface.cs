/// <summary>
/// What every live singleton answers; SingletonProxyFacade keeps a list of them.
/// </summary>
public interface SingletonProxyInterface
{
    string GetSingletonName();
}
