/*
 * Holds map configuration records that round-trip through DataModel's Writer and Reader. Each
 * class's New gives Reader a fresh instance to fill. Serialize and Deserialize must visit the
 * fields in the same order and with the same types, since the format carries no field names.
 * Opt_Maps wraps a list of maps.
 */
using System . Collections . Generic;
using DataModel;
public class Opt_Map : ISerializable {
    public Opt_GameObject GO_Info;
    public int ID;
    public FightType Init_FightType;
    public int Init_FightTime;
    public string Init_Title;
    public int Init_AIYB_AddTime;
    public int Init_MaxWuJiangCount;
    public bool Init_AIYB_Enable = true;
    public bool Init_CoinEnable;
    public int Init_CoinInterval;
    public List < Opt_Castle > Castles;
    public List < Opt_AIYuanBing > YuanBings;
    public List<Opt_AIConfig> AIConfigs;
    public List < int > UnlockWuJiangs;
    public List < Opt_GameObject > Occupations;
    public List < Opt_TerrainEffect > TerrainEffects;

    public ISerializable New() {
        return new Opt_Map ();
    }
    public void Serialize ( DataModel . Writer w ) {
        w . Write ( GO_Info );
        w . Write ( ID );
        w . Write ( Init_AIYB_AddTime );
        w . Write ( Init_AIYB_Enable );
        w . Write ( Init_CoinEnable );
        w . Write ( Init_CoinInterval );
        w . Write ( Init_FightTime );
        // The enum goes out as its int value and Deserialize casts it back, so renumbering
        // FightType changes how stored values are read.
        w . Write ( ( int ) Init_FightType );
        w . Write ( Init_MaxWuJiangCount );
        // Lists go through Writer.Write<T>, each element with a tag byte. A null list is written
        // as -1 and reads back as an empty list.
        w . Write ( Castles );
        w . Write ( YuanBings );
        w . Write ( AIConfigs );
        w.WriteList_Int(UnlockWuJiangs);
        w . Write ( Occupations );
        w . Write ( TerrainEffects );
        w . Write ( Init_Title );
    }
    public void Deserialize ( DataModel . Reader r ) {
        // The prototype passed to Read is filled in place and returned, or null comes back when
        // the stored tag is -1.
        GO_Info = ( Opt_GameObject ) r . Read ( new Opt_GameObject () );
        ID = r . ReadInt ();
        Init_AIYB_AddTime = r . ReadInt ();
        Init_AIYB_Enable = r . ReadBool ();
        Init_CoinEnable = r . ReadBool ();
        Init_CoinInterval = r . ReadInt ();
        Init_FightTime = r . ReadInt ();
        Init_FightType = ( FightType ) r . ReadInt ();
        Init_MaxWuJiangCount = r . ReadInt ();
        Castles = r . ReadList < Opt_Castle > ( new Opt_Castle () );
        YuanBings = r . ReadList < Opt_AIYuanBing > ( new Opt_AIYuanBing () );
        AIConfigs = r . ReadList < Opt_AIConfig > ( new Opt_AIConfig () );
        UnlockWuJiangs = r.ReadList_Int();
        Occupations = r . ReadList < Opt_GameObject > ( new Opt_GameObject () );
        TerrainEffects = r . ReadList < Opt_TerrainEffect > ( new Opt_TerrainEffect () );
        Init_Title = r . ReadString ();
    }
}

public class Opt_Maps : ISerializable {
    /// <summary>
    /// Starts empty so a new instance serializes as a zero-count list instead of -1.
    /// </summary>
    public List < Opt_Map > Maps= new List<Opt_Map>();

    public ISerializable New () {
        return new Opt_Maps ();
    }
    public void Deserialize ( DataModel . Reader r ) {
        Maps = r . ReadList < Opt_Map > ( new Opt_Map () );
    }

    public void Serialize ( DataModel . Writer w ) {
        w.Write(Maps);
    }
}
public class Opt_TerrainEffect : ISerializable {
    public Opt_GameObject GO_Info;
    public string Tag;
    public double EffectSpeed;
    public double EffectAttack; // 攻击
    public double EffectBinLi;  // 兵力
    public List<int> EffectBinTypes= new List<int>();
    #region ISerializable Members

    public ISerializable New () {
        return new Opt_TerrainEffect ();
    }
    /// <summary>
    /// Stream order differs from the field declaration order, and Deserialize follows this order,
    /// not the declarations.
    /// </summary>
    public void Serialize ( DataModel . Writer w ) {
        w . Write ( GO_Info );
        w.Write(Tag);
        w . Write ( EffectAttack );
        w . Write ( EffectBinLi );
        w . Write ( EffectSpeed );
        w.WriteList_Int(EffectBinTypes);
    }
    public void Deserialize ( DataModel . Reader r ) {
        GO_Info = ( Opt_GameObject ) r . Read ( new Opt_GameObject () );
        Tag = r . ReadString ();
        EffectAttack = r . ReadDouble ();
        EffectBinLi = r . ReadDouble ();
        EffectSpeed = r . ReadDouble ();
         EffectBinTypes= r.ReadList_Int (); 
    }

    #endregion
}

public class Opt_Vector3 : ISerializable {
    public float X;
    public float Y;
    public float Z;
    #region ISerializable Members

    public ISerializable New () {
        return new Opt_Vector3 ();
    }
    public void Serialize ( DataModel . Writer w ) {
        // The float fields widen to double via Write(double), which is why Deserialize reads
        // doubles and narrows them back.
        w . Write ( this. X );
        w . Write ( this. Y );
        w . Write ( this. Z );
    }
    public void Deserialize ( DataModel . Reader r ) {
        X = ( float ) r . ReadDouble ();
        Y = ( float ) r . ReadDouble ();
        Z = ( float ) r . ReadDouble ();
    }
    #endregion
}
public class Opt_WuJiang : ISerializable {
  
    public ISerializable New () {
        return new Opt_WuJiang ();
    }
    /// <summary>
    /// Writes no bytes, so inside a collection this element is only its one-byte tag.
    /// </summary>
    public void Serialize ( DataModel . Writer w ) {
    }

    public void Deserialize ( DataModel . Reader r ) {
    }
}
