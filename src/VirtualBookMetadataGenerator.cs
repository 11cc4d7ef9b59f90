/*
 * A ScriptableObject that builds area metadata in the form "page_index". The page is the left page
 * number for left-side areas and the next number for right-side ones, and the index counts from 1.
 */
using UnityEngine;
using EduUtils.Interface.VirtualRevista.Areas.Internal;

[CreateAssetMenu(fileName = "VirutalBookMetadadaGenerator", menuName = "ScriptableObjects/VirtualBookMetadataGenerator", order = 1)]
public class VirtualBookMetadataGenerator : AbstractMetadataGenerator {
    
    public override string Generate(DrawnArea area, int leftPageNumber, int indexOnPage)
    {
        int pgNum = area.Side == RevistaPageSide.LEFT ? leftPageNumber : leftPageNumber + 1;
        // For example, a right-side area with leftPageNumber 10 and indexOnPage 0 gives "11_1".
        return string.Format("{0}_{1}", pgNum, indexOnPage + 1);
    }
    
    public override void Reset(){}
}
