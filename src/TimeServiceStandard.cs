/// <summary>
/// An ITimeService whose frame time is speed times Unity's deltaTime. Pausing sets speed to zero
/// and remembers the earlier speed so unpausing can restore it.
/// </summary>
public class TimeServiceStandard : ITimeService {
    private bool paused = false;

    private TimeServiceStandard() {
    }

    #region ITimeService Members

    private float speed = 1f;
    private float unpauseSpeed = 1f;
    public float Speed {
        get { return speed; }
        set { 
            // While paused, a new speed is stored for resume and speed stays 0: setting 2 while
            // paused gives tpf 0 until unpause, then 2 × deltaTime.
            if(Pause){
                unpauseSpeed = value;
            } else {
                speed = value; 
            }
        }
    }

    public float tpf {
        get {
            return speed * UnityEngine.Time.deltaTime;
        }
    }

    public bool Pause {
        get {
            return paused;
        }
        set {
            if(paused != value){
                paused = value;
                if(paused){
                    unpauseSpeed = speed;
                    speed = 0f;
                } else {
                    speed = unpauseSpeed;
                }
            }            
        }
    }
    #endregion

    #region Factory
    public static TimeServiceStandard FromSpeed(float speed) {
        return new TimeServiceStandard { Speed = speed };
    }
    #endregion
}
