/*
 * A preview tile whose behaviour comes entirely from QuickViewComponent.
 */
using UnityEngine;

public class QuickViewTile : QuickViewComponent {
}
