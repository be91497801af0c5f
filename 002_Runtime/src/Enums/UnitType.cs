namespace Runtime.Enums
{
 /// <summary>
 /// Kinds of units; FOOT_SOLIDER is spelled this way and other code refers to that name.
 /// </summary>
 public enum UnitType
 {
  BASE,
  FOOT_SOLIDER,
  TANK,
  BUNKER,
  STATIC,
  LIFE_SAVER,
  MOUNT,
  HELICOPTER,
  Field,
  /// <summary>
  /// The enemy flag a section is won at.
  /// </summary>
  Flag,
 } 
}
