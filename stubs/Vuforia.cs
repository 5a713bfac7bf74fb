// Plain stand-in for Vuforia's tracker (the camera is a device): it recognises no images. The host
// reports what the camera sees through ReportStatus, which tells every registered handler.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia;

public interface ITrackableEventHandler
{
    void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
}

public class TrackableBehaviour : MonoBehaviour
{
    public enum Status { NO_POSE, DETECTED, TRACKED, EXTENDED_TRACKED, UNKNOWN, NOT_FOUND }

    readonly List<ITrackableEventHandler> handlers = new();
    Status status = Status.UNKNOWN;

    public string TrackableName => name;
    public void RegisterTrackableEventHandler(ITrackableEventHandler handler) => handlers.Add(handler);

    public void ReportStatus(Status newStatus)
    {
        var previous = status;
        status = newStatus;
        handlers.ForEach(h => h.OnTrackableStateChanged(previous, newStatus));
    }
}
