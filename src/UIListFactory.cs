/*
 * Builds the castle-style menu: instantiates the menu prefab, turns each given castle part into an
 * inert clone, then scales and centres that clone inside the menu slot whose list index matches
 * its position. Finally it hands the data model to the menu's ui_list. The i-th castle part must
 * therefore show the style described by the model's i-th entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class UIListFactory {
    public static GameObject CreateMenuOfCastleStyles (GameObject prefabOfMenu, IUIListModel listOfStylesDataModel,
            List<GameObject> castleParts) {

        int amountOfItemsInModel = listOfStylesDataModel.getSize();
        // The menu is built around exactly five entries, so any other model size throws before
        // anything is instantiated.
        if (amountOfItemsInModel != 5) {
            throw new UnityException("Модель данных списка (меню) - недопустимой длины '" + amountOfItemsInModel + "'!" +
                " (Размер модели должен быть равен 5-ти.)");
        }

        GameObject menu = (GameObject)GameObject.Instantiate(prefabOfMenu);
        
        int index = 0;
        foreach (GameObject castlePart in castleParts) {
            GameObject menuItem = CreateMenuItem(castlePart);
            placeItemAtMenu(menu.gameObject, menuItem, index);
            index++;
        }

        ui_list uiMenu = menu.GetComponent<ui_list>();
        uiMenu.setModel(listOfStylesDataModel);

        return menu;
    }

    public static GameObject CreateMenuItem (GameObject objectRepresentingPart) {
        GameObject menuItem = GameObjectService.createActiveCloneOfObject(objectRepresentingPart);
        // Colliders and animations are stripped so the clone neither reacts to clicks nor plays
        // the part's animations inside the menu.
        menuItem.DestroyComponentsInChildren<Collider2D>();
        menuItem.DestroyComponentsInChildren<Animator>();
        menuItem.DestroyComponentsInChildren<Animation>();

        castle_part partComponent = menuItem.GetComponent<castle_part>();
        // Brightness is reset before the component goes away, otherwise a clone of a highlighted
        // part would keep its dimmed sprites.
        partComponent.RemoveHighlighting();
        GameObject.Destroy(partComponent);

        return menuItem;
    }

    static void placeItemAtMenu (GameObject menu, GameObject menuItem, int indexAtMenu) {
        ui_element_of_list slotOfMenu = null;
        ui_element_of_list[] slotsOfMenu = menu.GetComponentsInChildren<ui_element_of_list>();
        foreach (ui_element_of_list slot in slotsOfMenu) {
            int indexInList = slot.getIndexInList();
            if (indexInList == indexAtMenu) {
                slotOfMenu = slot;
                break;
            }
        }

        Rect floorRect = createRectangleOfEmptySpaceAtCastleMenuSlot(slotOfMenu.gameObject);

        GameObjectService.scaleObjectToFitRectangle(menuItem, floorRect, percentOfRectangleOccupied: 0.9f);
        menuItem.transform.parent = slotOfMenu.transform;

        Renderer floorRenderer = slotOfMenu.gameObject.GetComponent<SpriteRenderer>();

        Rect rectToPlaceMenuItemAt = new Rect(
            x: 0,
            y: -floorRect.height,
            width: floorRect.width,
            height: floorRect.height
        );
        TransformService.centerObjectAtRectangle(menuItem, rectToPlaceMenuItemAt);
        TransformService.placeObjectIn2dAtSameLayer(menuItem, floorRenderer, inFrontOfWhom: 2);

        Debug.Log("Menu item has been created!");
    }

    /// <summary>
    /// Measures free space above the slot's floor: top starts at minus the floor sprite's height
    /// and rises to the highest nonzero local y among the child renderers. For example, a floor of
    /// height 2 with children at y -0.5 and -1.2 gives top -0.5 and a rect of height 0.5. With no
    /// such children the height is the full 2.
    /// </summary>
    static Rect createRectangleOfEmptySpaceAtCastleMenuSlot (GameObject slotOfCastleMenu) {
        Vector2 floorSize = slotOfCastleMenu.renderer.bounds.size;        
        Renderer[] allRenderersOfSlot = slotOfCastleMenu.transform.GetComponentsInChildren<Renderer>(includeInactive: true);
        float top = -floorSize.y;
        foreach (Renderer renderer in allRenderersOfSlot) {
            if (renderer.transform.localPosition.y == 0 || slotOfCastleMenu.transform == renderer.transform)
                continue;

            top = Mathf.Max(top, renderer.transform.localPosition.y);
        }

        Debug.Log("Highest top edge of any element of slot: " + top);

        Rect floorRect = new Rect(
            x: 0,
            y: 0,
            width: floorSize.x,
            height: -top
        );

        return floorRect;
    }
}
