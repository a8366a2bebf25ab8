/*
 * Runs the customer and clerk decisions that fill a Human's queued command script: seating a
 * customer or group, setting up a staff performance at a customer's table, sending clerks to work
 * or home, adjusting kitchen animation tasks on the map, and stepping the business-form state
 * sequence. The AddCommand calls queue steps that run later, while ChangeState switches state at
 * once. Each route is built by apdat_.hm.SetRouteStart followed by SetRouteEnd on the same map,
 * with the route's commands queued between them. The map always comes from
 * apdat_.GetMaps()[map_id].
 */
using System;
using kairo.unity.util;
using java.util;
using data;
using kairo.unity.m3d4.util3d;


namespace game
{

  public partial class Human
  {
    public bool Proc_decideSeat( )
    {
      int n_seat;

      //先行処理１．席に案内できる人数を把握する。
      n_seat = 1;
      if ( group != null ){
        n_seat += group.sub.Length;
      }
      Map map = apdat_.GetMaps()[map_id];

      //先行処理２．座る椅子を設定する
      use_chairId = GameUtil.Random( 2 );
      // A HUMAN_SIT_CHAIRID of 0 or 1 fixes the chair, and any other value keeps the random pick
      // of 0 or 1.
      if ( HUMAN_SIT_CHAIRID == 0 ){
        use_chairId = 0;
      } else if ( HUMAN_SIT_CHAIRID == 1 ){
        use_chairId = 1;
      }
      // A customer with no group always gets a fresh random chair, even when HUMAN_SIT_CHAIRID
      // fixes one.
      if ( group == null ) {
        use_chairId = GameUtil.Random( 2 );
      }
      //先行処理３．案内する席の向きを設定する
      int tableDirect = GameUtil.Random( 2 );
      if ( HUMAN_USE_TABLEDIRECT == 0 ){
        tableDirect = 0;
      } else if ( HUMAN_USE_TABLEDIRECT == 1 ){
        tableDirect = 1;
      }
      //店の営業時間をチェックする
      if ( apdat_.frmGame_.ChBusinessHour() == false ) {
        return false;
      }

      //テーブルの列情報を取得する
      Vector sits = apdat_.hm.GetToTableNodes( map, tableDirect, job );
      // No table nodes on the chosen side means the customer is sent home at once.
      if( sits.Size() == 0 ){
        //席を案内できない
        AddCommandChangeState( STATE_REST_FORCERETURN );
        return true;
      }

      //グループ人数を設定する
      int group_num = 1;
      if( group != null ){
        group_num += group.sub.Length;
      }

      bool success_seating = false;
      int  seating_num = 0;
      MoveNode useNode = null;
      SetMath useSetMath = null;


      //席の配置ソート
      for ( int u1 = 0; u1 < sits.Size() - 1; u1++ ) {
        for ( int u2 = sits.Size() - 1; u2 > u1; u2-- ) {
          MoveNode m0 = (MoveNode)sits.ElementAt( u1 );
          MoveNode m1 = (MoveNode)sits.ElementAt( u2 );
          SetMath s0 = m0.belong_setMath;
          SetMath s1 = m1.belong_setMath;
          if ( s1.furniture_set.capacity_ < s0.furniture_set.capacity_ ) {
            sits.SetElementAt( m1, u1 );
            sits.SetElementAt( m0, u2 );
          }
        }
      }

      //席への来客テーブルへの移動経路を決める
      for ( int i = 0; i < sits.Size(); i++ ) {
        seating_num++;
        useNode = (MoveNode)sits.ElementAt( i );

        useSetMath = useNode.belong_setMath;
        // Only a table in state 0 is taken, and the party must fit between userNumMin_ and
        // capacity_. A party of 3 skips a capacity-2 table but takes a capacity-4 table whose
        // minimum is 2.
        if( useSetMath.state != 0 ){
          continue;
        }
        if( group_num > useSetMath.furniture_set.capacity_ ){
          continue;
        }
        if( group_num < useSetMath.furniture_set.userNumMin_ ){
          continue;
        }

        //席への移動経路を決める
        success_seating = apdat_.hm.SetRouteStart( map, this, useNode, MoveNode.LINE_PROCESSION );
        if ( success_seating == false ) {
          // A failed route goes on to the next table. tableDirect stays the side the table nodes
          // were fetched for, and is the one stored in use_tableEntranceDirect.
          continue;
        } else {
          // A one-seat table always uses chair 1, whatever was picked above.
          if ( useSetMath.furniture_set.capacity_ == 1 ) {
            use_chairId = 1;
          }
          // The queued order is move state, table state 1, the route, sitting down, table state 2,
          // then the next state. Proc_registSitChair runs now, not from the queue, so the chair is
          // reserved before the walk starts.
          AddCommandChangeState( STATE_REST_MOVE_SEAT );
          AddCommandSetMathChangeState( useSetMath.index, 1 );
          apdat_.hm.SetRouteEnd( map, this );

          AddCommandSitChairGroup( useNode.data[ MoveNode.INFO_ID ] );
          //この時点で自分が向かっていく席を予約済みテーブルに登録
          Proc_registSitChair( this, useNode );

          AddCommandSetMathChangeState( useSetMath.index, 2 );
          AddCommandChangeNextState();
          break;
        }
      }
      // success_seating is only true after the break, so useNode and useSetMath are the table just
      // reserved.
      if ( ( success_seating == true ) && ( useSetMath != null ) ){
        use_tableEntranceNode = useNode;
        use_tableSetMath = useSetMath;
        use_tableSetMath.SetUsingCustomer( this );

        use_tableEntranceDirect = tableDirect;
        flag_ = BitUtil.On( flag_, FLG_INSTORE );
        if ( group != null ) {
          for ( int gi = 0; gi < group.sub.Length; gi++ ) {
            group.sub[gi].use_tableEntranceNode = useNode;
            group.sub[gi].use_tableSetMath = useSetMath;
          }
        }

        //入口待ち行列から消える
        map.ps_entrance.RemoveElement( this );
        flag_ = BitUtil.On( flag_, FLG_ANIME );
        if ( group != null ) {
          for ( int gi = 0; gi < group.sub.Length; gi++ ) {
            map.ps_entrance.RemoveElement( group.sub[ gi ] );
            group.sub[gi].flag_ = BitUtil.On( group.sub[gi].flag_, FLG_ANIME );
            group.sub[gi].ClearScript();
            group.sub[gi].AddCommandChangeState( STATE_REST_SUB_WALK_STOREIN );
          }
        }


        //客来店記録を進める
        p_data.player_restComeNum[ map_id ][ apdat_.save_.ints[ 2 ] ]++;
        p_data.player_restComeNumTotal++;
        if ( group != null ) {
          for ( int gi = 0; gi < group.sub.Length; gi++ ) {
            p_data.player_restComeNum[ map_id ][ apdat_.save_.ints[ 2 ] ]++;
            p_data.player_restComeNumTotal++;
          }
        }
        return true;
      } else {
          // Event 207 fires only for a lone customer when managePlan_id_ is not -1, and the
          // customer is sent home either way.
          if ( managePlan_id_ != -1 ){
            if ( group_num == 1 ){
              apdat_.ExecEvent( 207, null, null );
            }
          }
            AddCommandChangeState( STATE_REST_FORCERETURN );
        return true;
      }
    }


    /**
    * 次の主人の席を決める
    */
    public bool Proc_decidePerformance( SetMath sm )
    {
      // Clearing the script first means the table states 8 and 9 bracket only this setup.
      ClearScript();
      AddCommandSetMathChangeState( sm.index, 8 );

      // r is fixed at 0, so the sofa branch always runs.
      int r = 0;
      //ソファ
      if ( r == 0 ) {
        //パフォーマンスを受ける客が座っているだけ
        Human target = sm.GetUsingCustomer();
        int group_num = 1;
        if ( target.group != null ) {
          group_num += target.group.sub.Length;
        }
        // group_older takes the target party's size, the customer plus their group members.
        group_older = group_num;
        use_chairId = 0;
        use_tableSetMath = sm;
        AddCommandFukidashi( 0, 1, 0 );
        flag_ = BitUtil.On( flag_, FLG_KYABA );

        //自身のこの後の移動経路予約テーブル書き込み
        Proc_registSitChair( this, use_tableEntranceNode );
        //客の移動経路予約テーブル書き込み
        if ( target.GetChairId() == this.use_chairId ) {
          Proc_registSitChair2( target );
        }
        if ( target.group != null ) {
          for ( int i1 = 0; i1 < target.group.sub.Length; i1++ ) {
            Human member = target.group.sub[ i1 ];
            if ( member.GetChairId() == this.use_chairId ) {
              Proc_registSitChair2( member );
            }
          }
        }
        AddCommandSetMathChangeState( sm.index, 9 );
        AddCommandChangeState( STATE_REST_C_PERFORMANCE );
      }
      return true;
    }


    /**
    *　主人が帰り歩く
    */
    public bool Proc_returnWork( int floor_older )
    {
      Map map = apdat_.GetMaps()[map_id];
      ClearScript();
      // The speech bubble shows when a random draw below EF_FUKIRATE_MAX falls under this member's
      // rate.
      if ( GameUtil.Random( EF_FUKIRATE_MAX ) < ef_fukiRate[ HFMEM_HALL_CLOSE ] ) {
        Proc_registFukidashi( 0, HFMEM_HALL_CLOSE, GameUtil.Random( ef_fukiMessage[ HFMEM_HALL_CLOSE ].Length ) );
      }
      AddCommandChangeSeb( SEB_H_WALK );

      bool routed = false;
      // A floor clerk with floor_older 1 first walks to the auto-door node. ElementAt(0) needs the
      // map to hold at least one such node.
      if ( job_info == JOB_INFO_FLOOR && floor_older == 1 ) {
        Vector node = map.GetMoveNodeFromProperty( MoveNode.PROPERTY_CLERK_OPENAUTODOOR, false );
        MoveNode useNode = (MoveNode)node.ElementAt( 0 );
        routed = apdat_.hm.SetRouteStart( map, this, useNode, MoveNode.LINE_RETURN);
        apdat_.hm.SetRouteEnd( map, this);
        // At the door the clerk faces direction 2, waits 4, runs the register step and turns map
        // flag 4 on before walking on.
        AddCommandChangeDirect( 2 );
        AddCommandWait( 4 );
        AddCommandChangeSeb( SEB_H_REGI );
        AddCommandRegi( false );
        AddCommandMapFlagOn( 4 );
        AddCommandChangeSeb( SEB_H_WALK );

        Vector returnNodes = map.GetMoveNodeFromProperty( MoveNode.PROPERTY_RETURN_CLERK, false );
        if ( returnNodes.Size() > 0 ) {
          MoveNode returnNode = (MoveNode)returnNodes.ElementAt( 0 );
          AddCommandMoveSearch( returnNode.data[ MoveNode.INFO_ID ], MoveNode.LINE_RETURN );
          AddCommandStoreOutClerk();
        }

        // ChangeState switches state now, while the queued commands run later. If SetRouteStart
        // failed, the state stays the same but the commands stay queued.
        if ( routed ) {
          ChangeState( STATE_REST_C_RETURN );
        }
      } else {
        // Other clerks head straight for the return node. With no such node there is no route and
        // no state change.
        Vector node = map.GetMoveNodeFromProperty( MoveNode.PROPERTY_RETURN_CLERK, false );
        if ( node.Size() > 0 ) {
          MoveNode useNode = (MoveNode)node.ElementAt( 0 );
          routed = apdat_.hm.SetRouteStart( map, this, useNode, MoveNode.LINE_RETURN);
          apdat_.hm.SetRouteEnd( map, this);
          AddCommandStoreOutClerk();
        }
        if ( routed ) {
          ChangeState( STATE_REST_C_RETURN );
        }
      }
      // Returns true whether or not a route was found.
      return true;
    }


    /**
    *　主人が行きたい場所まで移動
    */
    public bool Proc_goingWork( int floor_older )
    {
      ClerkData cData = apdat_.clerkData_[ data_index ];
      // Salary is added once for each save_.ints[2] value. If ints[2] is 3, bit 8 is checked: the
      // first call sets it and adds salary_, and later calls add nothing.
      if ( BitUtil.Check( cData.goWorkMonthNum_, 1 << apdat_.save_.ints[ 2 ] ) == false ) {
        cData.goWorkMonthNum_ = BitUtil.On( cData.goWorkMonthNum_, 1 << apdat_.save_.ints[ 2 ] );
        cData.totalSalary_ += cData.salary_; //清算するまで
      }

      if ( clerk_targetSmIndex.Size() > 0 ) {
        clerk_targetSmIndex.RemoveAllElements();
      }
      ClearScript();

      //一定間隔を置くため
      if ( BitUtil.Check( flag_, FLG_NOTDISP ) ) {
        // Hidden clerks start 10 frames apart by their index in the clerk list, so the third clerk
        // waits 20. A clerk not in the list waits 0.
        Vector l = apdat_.hm.GetClerks_s( map_id );
        int struggleNumber = l.IndexOf( this ); //自身が何番目か
        //数字*10 ---  スタートを10フレーム遅くすることで隙間を作る
        int wait = 0;
        if( struggleNumber != -1 ){
          wait = 10 * struggleNumber;
        }
        AddCommandWait( wait );
      }
      if ( GameUtil.Random( EF_FUKIRATE_MAX ) < ef_fukiRate[ HFMEM_HALL_GOWORK ] ) {
        Proc_registFukidashi( 0, HFMEM_HALL_GOWORK, GameUtil.Random( ef_fukiMessage[ HFMEM_HALL_GOWORK ].Length ) );
      }

      AddCommandChangeSeb( SEB_H_WALK );
      // The hidden flag is cleared as a queued step, so the clerk appears only when the script
      // reaches it, after any stagger wait.
      AddCommandFlagOff( FLG_NOTDISP );

      //--------------------------------------
      //移動指示時点の状態により　移動するNPC店員の動作が異なる
      //--------------------------------------
      bool routed = false;
      Map map = apdat_.GetMaps()[map_id];
      if ( job_info == JOB_INFO_FLOOR ) {
        // Floor clerks walk to the first dish-get node and idle there. Every other job walks to
        // the first kitchen node and idles in the kitchen state.
        Vector node = map.GetMoveNodeFromProperty( MoveNode.PROPERTY_DISH_GET, false );
        // Assumes the map has at least one dish-get node, and the kitchen node below has the same
        // need. routed is always true here, so state 34 is always entered.
        MoveNode useNode = (MoveNode)node.ElementAt( 0 );
        apdat_.hm.SetRouteStart( map, this, useNode, MoveNode.LINE_RETURN );
        apdat_.hm.SetRouteEnd( map, this );
        AddCommandChangeState( STATE_REST_C_IDLE );
        routed = true;
      }
      else
      {
        Vector node = map.GetMoveNodeFromProperty( MoveNode.PROPERTY_KITCHEN, true );
        MoveNode useNode = (MoveNode)node.ElementAt( 0 );
        apdat_.hm.SetRouteStart( map, this, useNode, MoveNode.LINE_MOVE );
        apdat_.hm.SetRouteEnd( map, this );
        AddCommandChangeState( STATE_REST_CK_IDLE );
        routed = true;
      }
      if (routed) {
        ChangeState( STATE_REST_C_GOINGWORK );
      }

      return routed;
    }

    public void Proc_KitAnimeSetParam( int kitAnime_id, int mode )
    {
      Map map = apdat_.GetMaps()[ map_id ];

      int target_kitId = 0;
      float dist_total = float.MaxValue;
      // With no positions for this id, it logs and returns with no task changed.
      if ( map.kitanime_pos[ kitAnime_id ].Size() == 0 ) {
        Log.Info( "■Human.java proc_moveKitAnimePos 設定ミス、位置座標が存在しません   kitAnime_id = " + kitAnime_id, null );
        return;
      }
      for ( int i = 0; i < map.kitanime_pos[ kitAnime_id ].Size(); i++ ){
        Vector3D p = (Vector3D)map.kitanime_pos[ kitAnime_id ].ElementAt( i );
        // Picks the nearest position by x plus z distance. For positions (0,0) and (5,5) and a
        // Human at (4,3), the distances are 7 and 3, so index 1 wins. A tie keeps the earlier
        // index because the test is strict.
        float current = java.lang.JMath.Abs( p.x_ - pos.x_ ) + java.lang.JMath.Abs( p.z_ - pos.z_ );
        if ( dist_total > current ) {
          dist_total = current;
          target_kitId = i;
        }
      }
      // Each kitanime_task entry is an int array: [0] the animation id, [1] the position index,
      // [2] an address value, and [3] and [4] counters. Ids other than 1 and 4 change nothing
      // here.
      switch ( kitAnime_id )
      {
        case 0: //グランドピアノ
          break;

        case 1: //滑車
          // Only the first task matching id 1 and this position changes: mode 0 sets work[3] to 0,
          // and mode 1 adds 333.
          for ( int i = 0; i < map.kitanime_task.Size(); i++ ){
            int[] work = (int[])map.kitanime_task.ElementAt( i );
            if ( work[ 0 ] != 1 ){
              continue;
            }
            if ( work[ 1 ] != target_kitId ){
              continue;
            }
            if ( mode == 0 ) {
              work[ 3 ] = 0;
            } else if ( mode == 1) {
              work[ 3 ] += 333;
            }
            break;
          }
          break;

        case 4: //パン
            if ( mode == 3 ){
              // Mode 3 removes every matching task, walking backwards so a removal doesn't shift
              // entries not yet visited. It then adds one fresh task with zeroed counters and the
              // position's address from kitanime_address[4].
              for ( int i = map.kitanime_task.Size() - 1; i >= 0; i-- ){
                int[] work = (int[])map.kitanime_task.ElementAt( i );
                if ( work[0] != 4 ){
                  continue;
                }
                if ( work[1] != target_kitId ){
                  continue;
                }
                map.kitanime_task.RemoveElementAt( i );
              }
              map.kitanime_task.AddElement( new int[] { 4, target_kitId, ((java.lang.JInteger)map.kitanime_address[4].ElementAt( target_kitId )).IntValue(), 0, 0 } );
            } else {
              for ( int i = map.kitanime_task.Size() - 1; i >= 0; i-- ){
                int[] work = (int[])map.kitanime_task.ElementAt( i );
                if ( work[0] != 4 ){
                  continue;
                }
                if ( work[1] != target_kitId ){
                  continue;
                }
                if ( mode == 0 ) {
                  // Mode 0 adds one to work[4] and mode 1 subtracts one, passed through AppData's
                  // ClampMax with 3 and ClampMin with 0. Mode 2 zeroes the counter and mode -1
                  // drops the task.
                  work[4] = main.AppData.ClampMax( work[4] + 1, 3 );
                } else if ( mode == 1) {
                  work[4] = main.AppData.ClampMin( work[4] - 1, 0 );
                } else if ( mode == 2) {
                  work[4] = 0;
                } else if ( mode == -1) {
                  map.kitanime_task.RemoveElement( work );
                }
                // This break ends the loop after the first matching task, so the RemoveElement in
                // mode -1 is followed by no further steps.
                break;
          }
        }
      break;
    }
  }

  public void ChangeState( int next_state )
  {
    // Resets the step index, counters and frame so the new state's script starts from its
    // beginning, then runs ProcNextStateInit.
    state = next_state;
    state_index = 0;
    state_cnt = 0;
    frame = 0;

    line_data = -1; //moveManagerで上書きされる
    ProcNextStateInit();
  }

  public void ChangeNextState( )
  {
    // The next state comes from the sequence of the current business_form.
    int next_state = GetNextState( state, business_form );
    ChangeState( next_state );
  }

  private int GetNextState( int now_state, int in_business_form )
  {
    int index = 0;
    // Finds now_state in the row for this business form. If it is missing, index stays 0 and the
    // row's second entry is returned.
    for ( int i = 0; i < BUSINESS_FORM_STATE[ in_business_form ].Length; i++ ) {
      if ( now_state == BUSINESS_FORM_STATE[ in_business_form ][ i ] )
      {
        index = i;
        break;
      }
    }

    // The row needs an entry after now_state.
    return BUSINESS_FORM_STATE[ in_business_form ][ index + 1 ];
  }

  }

}
