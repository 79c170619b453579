/*
 * Tidies menu items after mapping: drops frames judged empty and stamps each frame with its menu
 * item's localization key. A frame counts as empty only if it names an IO container yet holds no
 * generic table, IO item or CAN item.
 */
using System.Collections.Generic;
using System.Linq;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Extensions;
using Configurator.LayoutModels.GenericTable;
using Configurator.LayoutModels.IoItems;
using Configurator.LayoutModels.Localization;

namespace Configurator.Configuration.LayoutModifiers;

public static class MenuItemAfterMaps
{
    public static void RemoveUnnecessaryFrames(List<Frame> frames)
    {
        // ToList takes a snapshot of the empty frames first, because removing from frames while
        // enumerating it would throw.
        foreach (var frame in frames.Where(IsFrameEmpty).ToList())
        {
            frames.Remove(frame);
        }
    }
    public static void SetFramesContainingMenuItemName(MenuItem menuItem)
    {
        foreach (var frame in menuItem.Frames)
        {
            // The cast throws InvalidCastException if the menu item is not Localized.
            frame.MenuItemLocalizationKey = ((Localized)menuItem).LocalizationKey;
        }
    }

    private static bool IsFrameEmpty(Frame frame)
    {
        // Frames without an IO container name are always kept.
        if (frame.IoContainerName == null)
        {
            return false;
        }

        if (frame.FindAllElements<GenericTable>().Any())
        {
            return false;
        }

        if (frame.FindAllIoItems().Any())
        {
            return false;
        }

        if (frame.FindAllCanItems().Any())
        {
            return false;
        }

        return true;
    }
}
