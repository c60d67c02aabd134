using UnityEngine;

/// <summary>
/// Shared clock that gameplay reads instead of using Unity time directly.
/// </summary>
public interface ITimeService {

    float tpf { get; }

    /// <summary>
    /// Pause and Speed can be set by any caller holding the service.
    /// </summary>
    bool Pause { get; set; }

    float Speed { get; set; }


}
