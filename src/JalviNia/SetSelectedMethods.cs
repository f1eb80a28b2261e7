/*
 * Selects a nested item in an ItemsControl tree by following a sequence of keys one level at a
 * time. SetSelectedItem matches the first key against the control's items. On a match it either
 * reports the match through OnSelected, or calls OnNeedMoreItems on the matched container, drops
 * that key and recurses into the container. When containers are not yet generated, it waits for
 * the generator's StatusChanged and retries. SetSelectedInfo carries the remaining keys and
 * callbacks and is changed as the walk descends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace JalviNia
{
    static public class UIUtility
    {
        static public void SetSelectedItem<T>(ItemsControl control, SetSelectedInfo<T> info)
        {
            // First throws on an empty Items sequence, so at least one key is required.
            var needSelectItem = info.Items.First();
            // 해당 노드가 children 을 가질 수 있는 상태인지 확인
            if (control.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                foreach (var item in control.Items)
                {
                    // item이 CompareMethod에서 직접 비교할 수 없는 경우가 있으므로 ConvertMethod를 통해 변환한다
                    T child = default(T);
                    if (info.ConvertMethod != null)
                    {
                        child = info.ConvertMethod(item);
                    }
                    else
                    {
                        child = (T)item;
                    }


                    // Without a CompareMethod nothing matches and the call ends silently.
                    if (info.CompareMethod != null && info.CompareMethod(child, needSelectItem))
                    {
                        var container = (ItemsControl)control.ItemContainerGenerator.ContainerFromItem(item);
                        // One key left means the target level is reached; keys C:, Users, Bob
                        // select Bob after two descents.
                        if (info.Items.Count() == 1)
                        {
                            if (info.OnSelected != null)
                            {
                                info.OnSelected(container, info);
                            }

                            break;
                        }
                        else
                        {
                            // The recursion usually finds the new container's generator not ready
                            // yet and waits; without OnNeedMoreItems the walk stops here.
                            if (info.OnNeedMoreItems != null)
                            {
                                info.OnNeedMoreItems(container, info);
                                info.Items = info.Items.Skip(1);
                                SetSelectedItem(container, info);
                            }
                            break;
                        }
                    }
                }
            }
            else
            {
                EventHandler selectWhenReadyMethod = null;
                selectWhenReadyMethod = (ds, de) =>
                {
                    if (control.ItemContainerGenerator.Status ==
                        System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                    {
                        // Unsubscribing first keeps this handler from firing again on later status
                        // changes.
                        control.ItemContainerGenerator.StatusChanged -= selectWhenReadyMethod;
                        SetSelectedItem(control, info);
                    }
                };
                control.ItemContainerGenerator.StatusChanged += selectWhenReadyMethod;
            }
        }
    }

    public class SetSelectedInfo<T>
    {
        public IEnumerable<T> Items { get; set; }

        public Func<T, T, bool> CompareMethod { get; set; }
        public Func<object, T> ConvertMethod { get; set; }

        public SetSelectedEventHandler<T> OnSelected { get; set; }

        public SetSelectedEventHandler<T> OnNeedMoreItems { get; set; }
    }

    public delegate void SetSelectedEventHandler<T>(ItemsControl container, SetSelectedInfo<T> info);

}
