/*
 * Drag-and-drop payload wrapping one editor quick property; the constructor rejects null, so
 * QuickProperty is never null.
 */
using InteropDependencies.QuickProperties;
using System;

namespace WPFPropertiesPanel.QuickProperties
{
    public class QuickPropertyEditorDragData
    {
        public QuickPropertyEditorDragData(IQuickPropertyEditorQuickProperty quickProperty)
        {
            QuickProperty = quickProperty ?? throw new ArgumentNullException(nameof(quickProperty));
        }

        public IQuickPropertyEditorQuickProperty QuickProperty { get; }
    }
}
