/*
 * Declares plain data types for PlayFab PlayStream title events, each deriving from
 * PlayStreamEventBase, plus the helper types those payloads reference. The types hold only public
 * fields and no logic, so every member is set and read directly. Fields declared nullable stay
 * null when unset. Non-nullable numbers, bools, enums and DateTime values fall back to their
 * language defaults: zero, false, the zero enum value and DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace PlayFab.PlayStreamModels
{
    /// <summary>
    /// ScheduledTask uses NameIdentifier, as do the deleted, started and updated task events. The
    /// scheduled cloud script event uses NameId instead.
    /// </summary>
    public class TitleCreatedTaskEventData : PlayStreamEventBase
    {
        public NameIdentifier ScheduledTask;
        public string UserId;
        public string DeveloperId;
    }

    public class TitleDeletedTaskEventData : PlayStreamEventBase
    {
        public NameIdentifier ScheduledTask;
        public string UserId;
        public string DeveloperId;
    }

    /// <summary>
    /// LimitValue and Value are plain doubles and read 0 when absent, while Unit is nullable.
    /// Details holds untyped values whose contents the type does not fix.
    /// </summary>
    public class TitleExceededLimitEventData : PlayStreamEventBase
    {
        public string LimitId;
        public string LimitDisplayName;
        public MetricUnit? Unit;
        public double LimitValue;
        public double Value;
        public Dictionary<string, object> Details;
    }

    public class TitleHighErrorRateEventData : PlayStreamEventBase
    {
        public string GraphUrl;
        public string AlertEventId;
        public string API;
        public string ErrorCode;
        /// <summary>
        /// Level and AlertState are nullable enums, so a missing value stays null rather than
        /// taking the enum's zero value.
        /// </summary>
        public AlertLevel? Level;
        public AlertStates? AlertState;
    }

    public class TitleInitiatedPlayerPasswordResetEventData : PlayStreamEventBase
    {
        public string PlayerId;
        public string PlayerRecoveryEmailAddress;
        public string PasswordResetId;
        public string UserId;
        public string DeveloperId;
    }

    /// <summary>
    /// Every price and value here is nullable, unlike the plain doubles of
    /// TitleExceededLimitEventData, so a change can carry only some of them.
    /// </summary>
    public class TitleLimitChangedEventData : PlayStreamEventBase
    {
        public string LimitId;
        public string LimitDisplayName;
        public MetricUnit? Unit;
        public string TransactionId;
        public double? PreviousPriceUSD;
        public double? PreviousValue;
        public double? PriceUSD;
        public double? Value;
    }

    public class TitleModifiedGameBuildEventData : PlayStreamEventBase
    {
        public string BuildId;
        public List<Region> Regions;
        /// <summary>
        /// These counts are plain ints and read 0 when unset, and Regions is null unless a list is
        /// assigned.
        /// </summary>
        public int MinFreeGameSlots;
        public int MaxGamesPerHost;
        public string UserId;
        public string DeveloperId;
    }

    public class TitleNewsUpdatedEventData : PlayStreamEventBase
    {
        public string NewsId;
        public string NewsTitle;
        /// <summary>
        /// DateCreated is a non-nullable DateTime and reads DateTime.MinValue when unset, whereas
        /// Status is nullable.
        /// </summary>
        public DateTime DateCreated;
        public NewsStatus? Status;
    }

    public class TitlePermissionsPolicyChangedEventData : PlayStreamEventBase
    {
        public string PolicyName;
        public string NewPolicy;
        public string UserId;
        public string DeveloperId;
    }

    public class TitlePublishedCloudScriptEventData : PlayStreamEventBase
    {
        public int Revision;
        public string UserId;
        public string DeveloperId;
    }

    public class TitleRequestedLimitChangeEventData : PlayStreamEventBase
    {
        public string LimitId;
        public string LimitDisplayName;
        public MetricUnit? Unit;
        public string TransactionId;
        public string PreviousLevelName;
        public double? PreviousPriceUSD;
        public double? PreviousValue;
        public string LevelName;
        public double? PriceUSD;
        public double? Value;
        public string UserId;
        public string DeveloperId;
    }

    public class TitleScheduledCloudScriptExecutedEventData : PlayStreamEventBase
    {
        /// <summary>
        /// NameId has the same fields as NameIdentifier, but the two are distinct types and cannot
        /// be assigned to each other.
        /// </summary>
        public NameId ScheduledTask;
        public string FunctionName;
        public ExecuteCloudScriptResult CloudScriptExecutionResult;
    }

    public class TitleSecretKeyEventData : PlayStreamEventBase
    {
        public string SecretKeyId;
        public string SecretKeyName;
        /// <summary>
        /// Disabled, ExpiryDate and Deleted are nullable, so an absent flag is null rather than
        /// false.
        /// </summary>
        public bool? Disabled;
        public DateTime? ExpiryDate;
        public bool? Deleted;
        public string UserId;
        public string DeveloperId;
    }

    public class TitleStartedTaskEventData : PlayStreamEventBase
    {
        public NameIdentifier ScheduledTask;
        public string TaskType;
        /// <summary>
        /// Parameter is typed as object, so its shape depends on the task and must be cast by
        /// whoever reads it.
        /// </summary>
        public object Parameter;
        public string TaskInstanceId;
        public string ScheduledByUserId;
        public string UserId;
        public string DeveloperId;
    }

    public class TitleStatisticVersionChangedEventData : PlayStreamEventBase
    {
        public string StatisticName;
        /// <summary>
        /// StatisticVersion is a uint here but an int in PlayerStatistic, so copying between them
        /// needs a conversion.
        /// </summary>
        public uint StatisticVersion;
        public StatisticResetIntervalOption? ScheduledResetInterval;
        public DateTime? ScheduledResetTime;
    }

    public class TitleStoreUpdatedEventData : PlayStreamEventBase
    {
        public string CatalogVersion;
        public string StoreId;
        /// <summary>
        /// Deleted is a plain bool, unlike the nullable Deleted in TitleSecretKeyEventData, so an
        /// absent value reads false.
        /// </summary>
        public bool Deleted;
        public string UserId;
        public string DeveloperId;
    }

    public class TitleUpdatedTaskEventData : PlayStreamEventBase
    {
        public NameIdentifier ScheduledTask;
        public bool HasRenamed;
        public string UserId;
        public string DeveloperId;
    }

    /// <summary>
    /// The helper types from here on are marked Serializable, which the event classes above do not
    /// declare themselves.
    /// </summary>
    [Serializable]
    public class CouponGrantedInventoryItem
    {
        public string InstanceId;
        public string ItemId;
        public string CatalogVersion;
    }

    [Serializable]
    public class LogStatement
    {
        public string Level;
        public string Message;
        /// <summary>
        /// Data is untyped and carries whatever object accompanies the log message.
        /// </summary>
        public object Data;
    }

    [Serializable]
    public class ScriptExecutionError
    {
        public string Error;
        public string Message;
        public string StackTrace;
    }

    [Serializable]
    public class ExecuteCloudScriptResult
    {
        public string FunctionName;
        public int Revision;
        public object FunctionResult;
        public List<LogStatement> Logs;
        public double ExecutionTimeSeconds;
        public double ProcessorTimeSeconds;
        /// <summary>
        /// MemoryConsumedBytes is unsigned, while the request counts are signed ints. Error is a
        /// nested object that is null unless assigned.
        /// </summary>
        public uint MemoryConsumedBytes;
        public int APIRequestsIssued;
        public int HttpRequestsIssued;
        public ScriptExecutionError Error;
    }

    [Serializable]
    public class PlayerLocation
    {
        /// <summary>
        /// ContinentCode and CountryCode are non-nullable here and take the enum's zero value when
        /// unset. EventLocation declares the same fields as nullable.
        /// </summary>
        public ContinentCode ContinentCode;
        public CountryCode CountryCode;
        public string City;
        public double? Latitude;
        public double? Longitude;
    }

    [Serializable]
    public class AdCampaignAttribution
    {
        public string Platform;
        public string CampaignId;
        /// <summary>
        /// AttributedAt is non-nullable and reads DateTime.MinValue when no time is assigned.
        /// </summary>
        public DateTime AttributedAt;
    }

    [Serializable]
    public class PushNotificationRegistration
    {
        public PushNotificationPlatform? Platform;
        public string NotificationEndpointARN;
    }

    [Serializable]
    public class PlayerLinkedAccount
    {
        /// <summary>
        /// Platform is nullable, so an account without a provider keeps null instead of the enum's
        /// zero value.
        /// </summary>
        public LoginIdentityProvider? Platform;
        public string PlatformUserId;
        public string Username;
        public string Email;
    }

    [Serializable]
    public class PlayerStatistic
    {
        public string Id;
        public int StatisticVersion;
        public int StatisticValue;
        public string Name;
    }

    /// <summary>
    /// Has the same two fields as NameId, but the event types choose between the two explicitly.
    /// </summary>
    [Serializable]
    public class NameIdentifier
    {
        public string Name;
        public string Id;
    }

    [Serializable]
    public class APISettings
    {
        /// <summary>
        /// All settings are plain bools, so each one is false unless set.
        /// </summary>
        public bool AllowClientToAddVirtualCurrency;
        public bool AllowClientToSubtractVirtualCurrency;
        public bool AllowClientToPostPlayerStatistics;
        public bool AllowClientToStartGames;
        public bool AllowServerToDeleteUsers;
        public bool UseSandboxPayments;
        public bool UseExternalGameServerProvider;
        public bool AllowNonUniquePlayerDisplayNames;
    }

    [Serializable]
    public class EventLocation
    {
        public ContinentCode? ContinentCode;
        public CountryCode? CountryCode;
        public string City;
        public double? Latitude;
        public double? Longitude;
    }

    [Serializable]
    public class NameId
    {
        public string Name;
        public string Id;
    }

    [Serializable]
    public class PlayStreamEventHistory
    {
        /// <summary>
        /// The parent ids are strings that stay null when unset, and TriggeredEvents defaults to
        /// false.
        /// </summary>
        public string ParentTriggerId;
        public string ParentEventId;
        public bool TriggeredEvents;
    }
}
