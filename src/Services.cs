/// <summary>
/// Static holder for the shared game time service. Registering null installs a TimeServiceNull, so
/// GameTime is not null once Initialize or any registration has run.
/// </summary>
public class Services {
	private static ITimeService gameTime;

    private Services(){
    }
    public static void Initialize(){
        RegisterGameTime(null);
    }

    public static ITimeService GameTime{
        get{
            return gameTime;
        }
    }

    public static void RegisterGameTime(ITimeService service) {
        if(service == null){
            gameTime = TimeServiceNull.Create();
        } else {
            gameTime = service;
        }
    }
}
