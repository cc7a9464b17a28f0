/*
 * Holds a manager's lifecycle state, logs each change and passes it on to two listeners.
 * SetManagerState stores the new value, then calls the optional TDPM notifier and, for Active,
 * Stopped and Failed only, the agent's plugin-state callback. ToString and FromString convert
 * between states and resource strings, so a state written by one reads back through the other;
 * states outside the six named ones read back as Unknown.
 */
using System;
using Torritix.Client.Framework.Interfaces;
using Torritix.TrustedDevice.Common.Enums;
using Torritix.TrustedDevice.Common.Interfaces;

namespace Torritix.TrustedDevice.Common.DataObjects;

public class ManagementState
{
    private readonly ILogHelper _logHelper;
    private readonly NotifyTdpmStateChange _tdpmNotifier;
    private readonly NotifyAgentStateChange _agentNotifier;

    /// <summary>
    /// Starts at Initial without logging or notifying; only SetManagerState changes it afterwards.
    /// </summary>
    private ManagerState _managerState = ManagerState.Initial;


    public ManagerState State => _managerState;

    /// <summary>
    /// The agent's callback is captured once here, so agent must be non-null; the TDPM notifier may
    /// be null and is then skipped.
    /// </summary>
    public ManagementState(IAgent agent, NotifyTdpmStateChange notifier, ILogHelper logHelper)
    {
        ArgumentNullException.ThrowIfNull(agent, nameof(agent));
        _agentNotifier = agent.NotifyPluginStateChanged;
        _tdpmNotifier = notifier;
        _logHelper = logHelper ?? throw new ArgumentNullException(nameof(logHelper));
    }

    public void SetManagerState(ManagerState state)
    {
        switch (state)
        {
            case ManagerState.Active:
                {
                    _logHelper.LogInfo(Resources.logMsgManagerStateActive);
                    break;
                }
            case ManagerState.Initial:
                {
                    _logHelper.LogInfo(Resources.logMsgManagerStateInitial);
                    break;
                }
            case ManagerState.Starting:
                {
                    _logHelper.LogInfo(Resources.logMsgManagerStateStarting);
                    break;
                }
            case ManagerState.Stopping:
                {
                    _logHelper.LogInfo(Resources.logMsgManagerStateStopping);
                    break;
                }
            case ManagerState.Stopped:
                {
                    _logHelper.LogInfo(Resources.logMsgManagerStateStopped);
                    break;
                }
            case ManagerState.Failed:
                {
                    _logHelper.LogInfo(Resources.logMsgManagerStateFailed);
                    break;
                }
            case ManagerState.NotPresent:
                {
                    // NotPresent is refused: the recursive call first records Failed, logging and
                    // notifying as usual, and only then throws, so the caller sees the exception
                    // while the stored state is already Failed.
                    SetManagerState(ManagerState.Failed);
                    throw new ArgumentOutOfRangeException(nameof(state));
                }
            default:
                {
                    _logHelper.LogError($"Attempting to set management state of {state}");
                    // Any other value, including Unknown itself, is logged as an error and stored
                    // as Unknown rather than rejected.
                    state = ManagerState.Unknown;
                    break;
                }
        }

        _managerState = state;
        _tdpmNotifier?.Invoke();
        // Only these end states reach the agent; Starting, Stopping, Initial and Unknown notify
        // the TDPM listener alone.
        if (state == ManagerState.Active ||
            state == ManagerState.Stopped ||
            state == ManagerState.Failed)
        {
            _agentNotifier.Invoke();
        }
    }

    public override string ToString() =>
        State switch
        {
            ManagerState.Active => Resources.ManagerStateActive,
            ManagerState.Initial => Resources.ManagerStateInitial,
            ManagerState.Starting => Resources.ManagerStateStarting,
            ManagerState.Stopping => Resources.ManagerStateStopping,
            ManagerState.Stopped => Resources.ManagerStateStopped,
            ManagerState.Failed => Resources.ManagerStateFailed,
            _ => Resources.ManagerStateUnknown,
        };

    /// <summary>
    /// Matches case-insensitively against the same resource strings ToString returns; blank, null
    /// or unmatched text yields Unknown. Example: the Failed resource text in upper case returns
    /// Failed.
    /// </summary>
    public static ManagerState FromString(string s)
    {
        if (string.IsNullOrWhiteSpace(s))
        {
            return ManagerState.Unknown;
        }

        if (s.Equals(Resources.ManagerStateActive, StringComparison.OrdinalIgnoreCase))
        {
            return ManagerState.Active;
        }

        if (s.Equals(Resources.ManagerStateInitial, StringComparison.OrdinalIgnoreCase))
        {
            return ManagerState.Initial;
        }

        if (s.Equals(Resources.ManagerStateStarting, StringComparison.OrdinalIgnoreCase))
        {
            return ManagerState.Starting;
        }

        if (s.Equals(Resources.ManagerStateStopping, StringComparison.OrdinalIgnoreCase))
        {
            return ManagerState.Stopping;
        }

        if (s.Equals(Resources.ManagerStateStopped, StringComparison.OrdinalIgnoreCase))
        {
            return ManagerState.Stopped;
        }

        if (s.Equals(Resources.ManagerStateFailed, StringComparison.OrdinalIgnoreCase))
        {
            return ManagerState.Failed;
        }

        return ManagerState.Unknown;
    }
}
