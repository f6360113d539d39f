/// <summary>
/// Lazily creates one shared T through its parameterless constructor, on the first Instance access
/// or on CreateInstance. DestoryInstance calls the OnDestroy hook and clears the instance, so the
/// next access creates a fresh one.
/// </summary>
public class Singleton<T> where T : Singleton<T>, new()
{

    public static void CreateInstance()
    {
        if (instance == null)
        {
            instance = new T();
        }
    }

    public static void DestoryInstance()
    {
        if (instance != null)
        {
            instance.OnDestroy();
            instance = null;
        }
    }

    protected virtual void OnDestroy()
    {

    }

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                CreateInstance();
                
            }
            return instance;
        }
    }

    private static T instance = null;
}
