// Plain stand-ins of the editor's services that the audio and transition view models call: the edition, the feature
// switches, the project, online help, the link to the maker's audio editing program, and the transition catalogue.
using System;
using System.Collections.Generic;
using EditionConstantsCS;
using FeatureSwitching;
using InteropDependencies;
using InteropDependencies.AudiateIntegration;
using InteropDependencies.ExternalWebAccess;
using WPFCommonFiles.Audiate;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Transitions.Data;

namespace EditorHost
{
    /// <summary>What the installed edition offers: nothing edition-only unless set.</summary>
    public class EditorEdition : IEditionConstantsWrapper
    {
        public bool IsAudiateIntegrationAvailable { get; set; }
    }

    /// <summary>Feature switches from a table the host sets; a switch not set is off.</summary>
    public partial class EditorFeatures : ISelnozoFeatureManager
    {
        public Dictionary<FeatureSwitchNames, bool> Switches { get; } = new Dictionary<FeatureSwitchNames, bool>();

        public bool IsFeatureEnabled(FeatureSwitchNames featureSwitchName) => Switches.TryGetValue(featureSwitchName, out var on) && on;
    }

    public partial class EditorInterop : IEditorInterop
    {
        public int SaveCount { get; private set; }

        public void SaveProject() => SaveCount++;
    }

    /// <summary>Records the help topics asked for; opens no browser.</summary>
    public partial class EditorUrlLauncher : IUrlLauncherGate
    {
        public List<HelpTopics> Opened { get; } = new List<HelpTopics>();

        public void LaunchOnlineHelp(HelpTopics helpTopic) => Opened.Add(helpTopic);
    }

    /// <summary>The link of the selected clip to the audio editing program.</summary>
    public class EditorAudiateGate : IAudiateIntegrationGate
    {
        public event EventHandler AudiateMetaDataAdded;
        public event EventHandler AudiateMetaDataRemoved;

        public bool HasMetadata { get; private set; }
        public bool IsEditing { get; set; }
        public AudiateEditInfo SelectedClip { get; set; } = new AudiateEditInfo();

        public bool SingleMediaSelectedHasMetadata() => HasMetadata;

        public AudiateEditInfo GetAudiateEditInfo() => SelectedClip;

        public bool IsEditingInAudiate() => IsEditing;

        /// <summary>The clip comes back linked from the audio editing program.</summary>
        public void AddAudiateMetaData()
        {
            HasMetadata = true;
            AudiateMetaDataAdded?.Invoke(this, EventArgs.Empty);
        }

        public void RemoveAudiateMetaData()
        {
            HasMetadata = false;
            AudiateMetaDataRemoved?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Records what is handed to the audio editing program; starts no program.</summary>
    public class EditorAudiate : IAudiateIntegration
    {
        public List<(string FileName, ObjectId ObjectId, bool HasVideo)> EditRequests { get; } = new List<(string, ObjectId, bool)>();
        public int LaunchCount { get; private set; }

        public void EditInAudiate(string fileName, ObjectId objectId, bool hasVideo) => EditRequests.Add((fileName, objectId, hasVideo));

        public void LaunchAudiateFromLinking() => LaunchCount++;
    }

    /// <summary>The transitions the editor offers, by category.</summary>
    public class EditorTransitions : ITransitionManager
    {
        /// <summary>The catalogue; the host fills it.</summary>
        public List<Transition> Transitions { get; } = new List<Transition>();

        IEnumerable<Transition> ITransitionManager.Transitions => Transitions;
    }
}
