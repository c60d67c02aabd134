public interface ITimeService {
    float tpf { get; } // The time since previous update in Scaled Time
    float Speed { get; set; } // The current Speed Scale of Scaled Time
    bool Pause { get; set; } // The current state of the pause    
}
