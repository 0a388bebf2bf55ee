/*
 * The values are Kitchen, Shop and None, and an unset value defaults to Kitchen.
 */
using UnityEngine;

public enum PaginaterType{
	Kitchen,Shop,None
}
