using UnityEngine;

//Usefull for derived classes
//You can have any type of of data you want
class MovementData : IOscSerializable
{
    /// <summary>
    /// Does nothing here, so a plain MovementData sends and receives no fields.
    /// </summary>
    public virtual void OscSerialize(OscWriter a_writer)
    {
    }
    public virtual void OscDeserialize(OscReader a_reader)
    {
    }
}
