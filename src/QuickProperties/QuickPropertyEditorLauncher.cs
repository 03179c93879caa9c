/*
 * Opens the quick property editor as a modal dialog over the application main window. The
 * constructor only null-checks and stores the services. Launch builds a new editor view model and
 * content from those services on each call, so every opening gets a fresh view model and content
 * object.
 */
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.QuickProperties;
using System;
using WPFCommonFiles.Interfaces;
using WPFSharedFiles;
using WPFSharedFiles.Dialogs;

namespace WPFPropertiesPanel.QuickProperties
{
    public class QuickPropertyEditorLauncher : IQuickPropertyEditorLauncher
    {
        private readonly IQuickPropertyViewModelCreator _quickPropertyViewModelCreator;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
        private readonly IQuickProperties _quickPropertiesGate;
        private readonly IQuickPropertyLinkingService _quickPropertyLinkingService;
        private readonly IUrlLauncherGate _urlLauncherGate;

        public QuickPropertyEditorLauncher(IReusableDialogWrapper reusableDialogWrapper, IApplicationMainWindowWrapper applicationMainWindowWrapper,
            IQuickProperties quickPropertiesGate, IQuickPropertyViewModelCreator quickPropertyViewModelCreator, IQuickPropertyLinkingService quickPropertyLinkingService,
            IUrlLauncherGate urlLauncherGate)
        {
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
            _quickPropertiesGate = quickPropertiesGate ?? throw new ArgumentNullException(nameof(quickPropertiesGate));
            _quickPropertyViewModelCreator = quickPropertyViewModelCreator ?? throw new ArgumentNullException(nameof(quickPropertyViewModelCreator));
            _quickPropertyLinkingService = quickPropertyLinkingService ?? throw new ArgumentNullException(nameof(quickPropertyLinkingService));
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
        }

        /// <summary>
        /// A fresh QuickPropertyEditorViewModel is passed into the content, which uses it as its
        /// DataContext. ShowModal then displays that content, with the window exposed by the
        /// main-window wrapper as the parent argument.
        /// </summary>
        public void Launch()
        {
            var quickPropertyEditor = new QuickPropertyEditorContent(new QuickPropertyEditorViewModel(_quickPropertiesGate, 
                _quickPropertyViewModelCreator, _quickPropertyLinkingService, _urlLauncherGate));

            _reusableDialogWrapper.ShowModal(quickPropertyEditor, _applicationMainWindowWrapper.Window);
        }
    }
}
