/*
 * Declares delegate types shared across the editor. These are predicates that test a single ushort
 * or uint ID, a predicate with no arguments, and void callbacks. The callbacks keep views in step
 * by scroll position, by group, or by selected ID with a bit-order value.
 */
using System;
using System.Linq;

//L10n
using System.Resources;


namespace ParamEditor
{
    //defines for Delegate
    public delegate void ListViewScrollEvent( int nPos );
    /// <summary>
    /// Each Compare…_ delegate takes one ID and returns a bool; the variants differ only in whether
    /// the ID is ushort or uint.
    /// </summary>
    public delegate bool CompareAServoID_( uint nID ); 
    public delegate bool CompareAnID_( ushort nID );
    public delegate bool CompareAnUserVarID_( ushort nID );
    public delegate bool CompareCutterInfoID_( ushort nID );
    
    public delegate bool CompareExtendedVarID_( uint nID );
    public delegate bool CompareGCoordID_( ushort nID );
    public delegate bool CompareHoldVarID_( uint nID );

    public delegate bool CompareEquipVarID_( ushort nID );

    public delegate bool CompareLatheCutterPointID_( ushort nID );
    public delegate bool CompareLatheCutterOffsetID_( ushort nID );
    public delegate bool CompareLatheCutterWearID_( ushort nID );

    public delegate bool CompareMLCHoldVar_D_ID_( uint nID );
    public delegate bool CompareMLCHoldVar_M_ID_( uint nID );

    /// <summary>
    /// Unlike the others, this predicate takes no ID.
    /// </summary>
    public delegate bool CompareAllIDs( );

    //------------------------------------------
    //argument version

    //from MDIMain to Form
    public delegate void SyncViewScrollCallback( FormOrg frmOrg, int iItemOffset );

    //form frmOrg to MDIMain handler
    public delegate void SyncViewCallback( FormOrg frmOrg, int nGroup );

    //add ctrl, shift key selection version
    public delegate void SyncViewIDCallback( ushort nID , int nbitOrder );
}
