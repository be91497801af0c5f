using System.Collections.Generic;
using Runtime.Data.ValueObject;

namespace Runtime.Model.Unit
{
 /// <summary>
 /// GetPlayer returns the player's unit from the same set as AllUnits.
 /// </summary>
 public interface IRuntimeUnitModel : ISaveLoad
 {
  List<UnitVo> AllUnits { get; }

  UnitVo GetPlayer();
  void AddUnit(UnitVo unitVo);
  void RemoveUnit(UnitVo unitVo);
  UnitVo FindUnitById(string id);
 }
}
