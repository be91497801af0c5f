using System.Collections.Generic;
using Runtime.Data.ValueObject.Wrapper;
using strange.extensions.command.api;
using UnityEngine;

namespace Runtime.Model.Headquarters
{
    /// <summary>
    /// A building as the first-tent tutorial drives it: its level objects, upgrade trigger and
    /// the parts it hides.
    /// </summary>
    public class TutorialBuilding
    {
        public readonly ReactiveValue<bool> IsUpgrading = new ReactiveValue<bool>();
        public readonly ReactiveValue<bool> IsLockedForTutorial = new ReactiveValue<bool>();
        public readonly ReactiveValue<int> Level = new ReactiveValue<int>();
        public readonly List<TutorialLevelObject> LevelObjects = new List<TutorialLevelObject>();
        public ICommand TriggerUpgrade;
        public Transform Transform;
        public GameObject Icon;
        public GameObject SlotParent;
    }

    public class TutorialLevelObject
    {
        public readonly ResourceContainer ResourceContainer = new ResourceContainer();
    }
}
