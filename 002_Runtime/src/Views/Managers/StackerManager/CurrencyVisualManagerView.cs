using MVC.Base.Runtime.Abstract.View;
using Runtime.Data.ValueObject;
using Runtime.Entity;
using Runtime.Entity.CurrencyStacker;
using Runtime.Entity.Tags;
using UnityEngine;

namespace Runtime.Views.Managers.StackerManager
{
    /// <summary>
    /// Derives from MVCPoolView, like UnitManagerView.
    /// </summary>
    public partial class CurrencyVisualManagerView : MVCPoolView
    {
    }
}
