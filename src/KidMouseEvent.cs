/*
 * Mouse event component for kids; its handlers receive the clicked KidBody.
 */
using UnityEngine;
using EduUtils.Events;

public class KidMouseEvent : GenericMouseEvent<KidBody>
{
}
