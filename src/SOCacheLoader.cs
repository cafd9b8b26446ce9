/*
 * Loads the game's Resources assets once at startup and keeps them in public arrays that other
 * components read. Awake fills each array from a path built from ConstVariable constants:
 * subfolders split staff by role and milestones by subject. It then filters one special staff
 * member out of the combined and misc staff arrays. Because loading runs in Awake, the arrays are
 * only dependable for readers from their own Start onward.
 */
using System.Collections.Generic;
using UnityEngine;

public class SOCacheLoader : MonoBehaviour
{
    public StaffSO[] allSoCache;
    public StaffSO[] doctorSOCache;
    public StaffSO[] surgeonSOCache;
    public StaffSO[] nurseSOCache;
    public StaffSO[] miscSoCache;
    public StaffSO[] specialStaffSOCache;
    public PatientSO[] patientSOCache;
    public PatientSO[] inPatientSOCache;
    public RoomSO[] roomSoCache;
    public QuestSO[] questSoCache;
    public MilestoneSO[] playerMilestoneSoCache;
    public MilestoneSO[] roomMilestoneSoCache;
    public MilestoneSO[] staffMilestoneSoCache;
    public MilestoneSO[] patientMilestoneSoCache;

    public SkinSO[] skinsSoCache;

    public LetterSO[] letterSoCache;
    public Sprite[] patientLiftSprites;

    private void Awake()
    {
        allSoCache = Resources.LoadAll<StaffSO>(ConstVariable._scriptableObjectPathForEmployee);
        doctorSOCache = Resources.LoadAll<StaffSO>(ConstVariable._scriptableObjectPathForEmployee+"/Doctor");
        surgeonSOCache = Resources.LoadAll<StaffSO>(ConstVariable._scriptableObjectPathForEmployee+"/Surgeon");
        nurseSOCache = Resources.LoadAll<StaffSO>(ConstVariable._scriptableObjectPathForEmployee+"/Nurse");
        miscSoCache = Resources.LoadAll<StaffSO>(ConstVariable._scriptableObjectPathForEmployee+"/Misc");
        // The special-staff subfolder has its own array. The name filter below leaves this array
        // and the doctor, surgeon and nurse arrays untouched.
        specialStaffSOCache = Resources.LoadAll<StaffSO>(ConstVariable._scriptableObjectPathForEmployee+"/XSpecial");
        patientSOCache = Resources.LoadAll<PatientSO>(ConstVariable._scriptableObjectPathForPatient);
        inPatientSOCache = Resources.LoadAll<PatientSO>(ConstVariable._scriptableObjectPathForInPatient);
        roomSoCache = Resources.LoadAll<RoomSO>(ConstVariable._scriptableObjectPathForRoom);
        questSoCache = Resources.LoadAll<QuestSO>(ConstVariable._scriptableObjectPathForQuest);
        playerMilestoneSoCache = Resources.LoadAll<MilestoneSO>(ConstVariable._scriptableObjectPathForMilestone + "/Player");
        roomMilestoneSoCache = Resources.LoadAll<MilestoneSO>(ConstVariable._scriptableObjectPathForMilestone + "/Room");
        staffMilestoneSoCache = Resources.LoadAll<MilestoneSO>(ConstVariable._scriptableObjectPathForMilestone + "/Staff");
        patientMilestoneSoCache = Resources.LoadAll<MilestoneSO>(ConstVariable._scriptableObjectPathForMilestone + "/Patient");
        letterSoCache = Resources.LoadAll<LetterSO>(ConstVariable._scriptableObjectPathForLetter);
        patientLiftSprites = Resources.LoadAll<Sprite>(ConstVariable._spritePathForLiftPatient);
        skinsSoCache = Resources.LoadAll<SkinSO>(ConstVariable._scriptableObjectPathForSkin);
        // Filtering runs after every load, and only on the misc and combined staff arrays.
        DeleteSpecialStaffFromList(ref miscSoCache, "Venus");
        DeleteSpecialStaffFromList(ref allSoCache, "Venus");
    }

    /// <summary>
    /// Rebuilds the array without any entry whose staffName equals the given name, keeping the
    /// order of the rest. Because the array is passed by ref, the caller's field now points at the
    /// new array. Example: three assets with one match leave two; with no match the result is an
    /// equal-length copy.
    /// </summary>
    private void DeleteSpecialStaffFromList(ref StaffSO[] newStaffSoCache, string newStaffName)
    {
        List<StaffSO> list = new List<StaffSO>();

        for (int i = 0; i < newStaffSoCache.Length; i++)
        {
            if (newStaffSoCache[i].staffName != newStaffName)
            {
                list.Add(newStaffSoCache[i]);
            }
        }

        newStaffSoCache = list.ToArray();
    }
}
