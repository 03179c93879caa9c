/*
 * Keeps an existing observable collection of panel view models in step with a new set of
 * quick-property models. Fresh view models are always built through the creator; the collection is
 * then either cleared and refilled, when the count or any type differs, or updated item by item
 * when counts and types line up, so unchanged rows keep their instances. Each item placed in or
 * updated in the collection has PerformUpdates called on it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using InteropDependencies.QuickProperties;

namespace WPFPropertiesPanel.QuickProperties
{
    public class QuickPropertyViewModelResolver : IQuickPropertyViewModelResolver
    {
        private readonly IQuickPropertyViewModelCreator _quickPropertyViewModelCreator;

        public QuickPropertyViewModelResolver(IQuickPropertyViewModelCreator quickPropertyViewModelCreator)
        {
            _quickPropertyViewModelCreator = quickPropertyViewModelCreator ?? throw new ArgumentNullException(nameof(quickPropertyViewModelCreator));
        }

        public void BuildQuickPropertyViewModels(ObservableCollection<BaseQuickPropertyViewModel> existingQuickPropertyViewModels, IEnumerable<BaseQuickProperty> quickProperties)
        {
            var newQuickPropertyViewModels = _quickPropertyViewModelCreator.CreatePropertiesPanelViewModels(quickProperties);

            if (ShouldRepopulateViewModels(existingQuickPropertyViewModels, newQuickPropertyViewModels))
            {
                RepopulateViewModels(existingQuickPropertyViewModels, newQuickPropertyViewModels);
            }
            else
            {
                // ToList gives the merge positional access to the new view models.
                MergeWithExistingViewModels(existingQuickPropertyViewModels, newQuickPropertyViewModels.ToList());
            }
        }

        /// <summary>
        /// Walks positions 0 to Count-1 of the existing collection and reads the same position in
        /// the new list, which relies on ShouldRepopulateViewModels having already confirmed equal
        /// counts.
        /// </summary>
        private static void MergeWithExistingViewModels(ObservableCollection<BaseQuickPropertyViewModel> existingPropertyViewModels, List<BaseQuickPropertyViewModel> newPropertyViewModels)
        {
            for (var n = 0; n < existingPropertyViewModels.Count; n++)
            {
                // A position whose type differs takes the new instance; otherwise the existing
                // instance stays and receives the new values through CopyProperties, so controls
                // bound to it keep the same object.
                if (newPropertyViewModels[n].GetType() != existingPropertyViewModels[n].GetType())
                {
                    existingPropertyViewModels[n] = newPropertyViewModels[n];
                }
                else
                {
                    existingPropertyViewModels[n].CopyProperties(newPropertyViewModels[n]);
                }

                // Runs for replaced and updated items alike.
                existingPropertyViewModels[n].PerformUpdates();
            }
        }

        private void RepopulateViewModels(ObservableCollection<BaseQuickPropertyViewModel> existingQuickPropertyViewModels, IEnumerable<BaseQuickPropertyViewModel> newQuickPropertyViewModels)
        {
            // Clear raises one reset notification and each Add raises its own; PerformUpdates runs
            // only after the item is in the collection.
            existingQuickPropertyViewModels.Clear();
            foreach (var newQuickPropertyViewModel in newQuickPropertyViewModels)
            {
                existingQuickPropertyViewModels.Add(newQuickPropertyViewModel);
                newQuickPropertyViewModel.PerformUpdates();
            }
        }

        private bool ShouldRepopulateViewModels(IEnumerable<BaseQuickPropertyViewModel> existingQuickPropertyViewModels, IEnumerable<BaseQuickPropertyViewModel> newQuickPropertyViewModels)
        {
            // A count difference alone forces a rebuild, e.g. 3 existing rows against 2 new ones.
            if (existingQuickPropertyViewModels.Count() != newQuickPropertyViewModels.Count())
            {
                return true;
            }
            foreach (var existingQuickProperty in existingQuickPropertyViewModels)
            {
                // Items are paired by Index, not by position; First throws
                // InvalidOperationException if no new item carries that Index.
                var newQuickProperty = newQuickPropertyViewModels.First(nqp => nqp.Index == existingQuickProperty.Index);

                if (existingQuickProperty.GetType() != newQuickProperty.GetType())
                {
                    return true;
                }
            }
            return false;
        }
    }
}
