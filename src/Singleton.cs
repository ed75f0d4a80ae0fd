using System;

/// <summary>
/// One shared instance of T, made by T's own constructor on first touch and kept for the whole run.
/// </summary>
public class Singleton<T> where T : class, new()
{
    private static T m_Instance;
    private static readonly object m_Lock = new object();

    public static T Instance
    {
        get
        {
            if (m_Instance == null)
            {
                lock (m_Lock)
                {
                    if (m_Instance == null)
                    {
                        m_Instance = new T();
                    }
                }
            }
            return m_Instance;
        }
    }

    public static T instance
    {
        get { return Instance; }
    }
}
