/*
 * Gold purchase entry with an id, title, price and reward, filled through Unity serialization in
 * the Inspector because it has no setters or constructor.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

[Serializable]
public class Purchase
{
    [SerializeField]
    private string id;
    [SerializeField]
    private string tittle;
    [SerializeField]
    private float price;

    [SerializeField]
    private int reward;
    public string Id { get { return id; } }
    public string Tittle { get { return tittle; } }
    public float Price { get { return price; } }
    public int Reward { get { return reward; } }
}
