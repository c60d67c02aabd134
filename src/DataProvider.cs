/*
 * Gives static, lazily built access to shared data providers. The private singleton creates the
 * Misc XML loader on the first read of Misc and returns the same loader afterwards.
 */
using UnityEngine;

public class DataProvider 
{
	private DataProvider()
	{
	}

    static DataProvider instance;
    private static DataProvider Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DataProvider();
            }
            return instance;
        }
    }

    private IDataProvider miscLoader;
    private IDataProvider MiscLoader
	{
		get
		{
			if (miscLoader == null)
			{
                miscLoader = XMLFileLoader.Create("Misc", "/Resources/Misc/", "Misc.xml");
			}
			return miscLoader;
		}
		// Setting null makes the next read create a fresh loader.
		set
		{
			miscLoader = value;
		}
	}

    public static IDataProvider Misc
    {
        get
        {
            return Instance.MiscLoader;
        }
    }
}
