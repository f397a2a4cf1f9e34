/*
 * Handler signature that takes the Castle involved and returns nothing.
 */
using UnityEngine;


public delegate void delegate_ChuBing(Castle castle);
