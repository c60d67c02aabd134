/// <summary>
/// Shared clock that gameplay reads instead of using Unity time directly.
/// </summary>
public interface ITimeService {
    float tpf { get; } // The time since previous update in Scaled Time
    float Speed { get; set; } // The current Speed Scale of Scaled Time
    /// <summary>
    /// Pause and Speed can be set by any caller holding the service.
    /// </summary>
    bool Pause { get; set; } // The current state of the pause    
}
