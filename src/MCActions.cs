/*
 * Holds the player character's InControl actions: three two-axis controls, movement, aim and
 * mouse, each built from four directional actions, plus single actions for slash, parry, dodge, a
 * fourth generic action, the grab QTE and two shoot actions. The constructor only creates and
 * names the actions; it adds no bindings, so bindings must be added to these fields elsewhere
 * before the actions respond to input.
 */
using System;
using InControl;
using UnityEngine;

public class MCActions : PlayerActionSet
{
    public PlayerAction moveLeft;
    public PlayerAction moveRight;
    public PlayerAction moveUp;
    public PlayerAction moveDown;
    public PlayerTwoAxisAction move;

    public PlayerAction aimLeft;
    public PlayerAction aimRight;
    public PlayerAction aimUp;
    public PlayerAction aimDown;
    public PlayerTwoAxisAction aim;

    public PlayerAction mouseLeft;
    public PlayerAction mouseRight;
    public PlayerAction mouseUp;
    public PlayerAction mouseDown;
    public PlayerTwoAxisAction mouse;

    public PlayerAction slash;
    public PlayerAction parry;
    public PlayerAction dodge;
    public PlayerAction genericAction4;

    public PlayerAction grabQTE;

    public PlayerAction chargeShoot;
    public PlayerAction kmContinuousShoot;

    public MCActions()
    {
        moveLeft = CreatePlayerAction("Move Left");
        moveRight = CreatePlayerAction("Move Right");
        moveUp = CreatePlayerAction("Move Up");
        moveDown = CreatePlayerAction("Move Down");
        // The argument order gives Left and Right as the X axis and Down and Up as the Y axis, so
        // pressing Up reads as positive Y.
        move = CreateTwoAxisPlayerAction(moveLeft, moveRight, moveDown, moveUp);

        aimLeft = CreatePlayerAction("Aim Left");
        aimRight = CreatePlayerAction("Aim Right");
        aimUp = CreatePlayerAction("Aim Up");
        aimDown = CreatePlayerAction("Aim Down");
        aim = CreateTwoAxisPlayerAction(aimLeft, aimRight, aimDown, aimUp);

        mouseLeft = CreatePlayerAction("Mouse Left");
        mouseRight = CreatePlayerAction("Mouse Right");
        mouseUp = CreatePlayerAction("Mouse Up");
        mouseDown = CreatePlayerAction("Mouse Down");
        mouse = CreateTwoAxisPlayerAction(mouseLeft, mouseRight, mouseDown, mouseUp);

        slash = CreatePlayerAction("Slash");
        parry = CreatePlayerAction("Parry");
        dodge = CreatePlayerAction("Dodge");
        genericAction4 = CreatePlayerAction("Generic Action 4");

        grabQTE = CreatePlayerAction("grab QTE");

        chargeShoot = CreatePlayerAction("ChargeShoot");

        kmContinuousShoot = CreatePlayerAction("ContinuousShoot");
    }
}
