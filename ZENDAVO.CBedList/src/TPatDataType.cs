/*
 * Declares an enum of two data kinds, where MedicalInsrnc is 0 and DietType is 1.
 */
namespace ZENDAVO.CBedList {
  public enum TPatDataType { MedicalInsrnc, DietType }
}
